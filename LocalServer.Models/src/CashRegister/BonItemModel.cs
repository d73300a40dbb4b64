/*
 * Describes one receipt line with a name, quantity, price and VAT group.
 */
namespace LocalServer.Models.CashRegister
{
    public class BonItemModel
    {
        public string? Name { get; set; }

        public decimal Qty { get; set; }
        public decimal Price { get; set; }

        private string _vatGroup = Consts.DefaultVatGroup;

        public string? VatGroup
        {
            get
            {
                return _vatGroup;
            }
            set
            {
                // Null or empty falls back to the default, so the getter never returns null or
                // empty.
                _vatGroup = string.IsNullOrEmpty(value) ? Consts.DefaultVatGroup : value;
            }
        }
    }
}
