/*
 * Holds shared static defaults, including the VAT group that BonItemModel falls back to.
 */
namespace LocalServer.Models.CashRegister
{
    public class Consts
    {
        public Consts() { }

        public static readonly string DefaultUnpNumber = "AA000001-0001-0000001";

        public static readonly string DefaultVatGroup = "Б";
       
    }
}
