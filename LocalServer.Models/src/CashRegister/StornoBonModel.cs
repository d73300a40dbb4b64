/*
 * A storno receipt derived from BonModel that points to its base receipt by number, time and
 * fiscal memory number.
 */
namespace LocalServer.Models.CashRegister
{
    public class StornoBonModel : BonModel
    {
        public string? BaseBonNumber { get; set; }
        public DateTime BaseBonDateTime { get; set; }
        public string? BaseBonFiscalMemoryNo { get; set; }

        public StornoBonModel() {
            Multiplier = -1;
        }

        protected override string GetHeader()
        {
            // Adds to the base header a tab, "R0,", the base number, the base time as dd-MM-yy
            // HH:mm:ss, another tab and the base fiscal memory number.
            return $"{base.GetHeader()}{'\t'}R0,{BaseBonNumber},{BaseBonDateTime:dd-MM-yy HH:mm:ss}{'\t'}{BaseBonFiscalMemoryNo}";
        }
    }
}
