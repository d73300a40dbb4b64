/*
 * Sale request: amount, currency, and a printer flag given as a string.
 */
namespace LocalServer.Models.POS
{
    public class SaleOptions
    {
        public decimal TransactionAmount { get; set; }
        public string Currency { get; set; }
        public string PrinterFlag { get; set; }
    }
}
