/*
 * Electronic invoice request: contents, purpose, LZ number and user id, each nullable.
 */
namespace LocalServer.Models.NHIF
{
    public class ElectronicInvoiceOptions
    {
        public string? Contents { get; set; }
        public string? Purpose { get; set; }
        public string? LZNumber { get; set; }
        public string? UserId { get; set; }
    }
}
