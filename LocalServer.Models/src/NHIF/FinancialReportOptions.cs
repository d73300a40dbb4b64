/*
 * Financial report request: contents, file name, contract details, and period and document dates
 * held as strings. ContractType is an int that stays 0 when not set.
 */
namespace LocalServer.Models.NHIF
{
    public class FinancialReportOptions
    {
        public string Contents { get; set; }
        public string? Purpose { get; set; }
        public string? LZNumber { get; set; }
        public string? UserId { get; set; }
        public string? Uin { get; set; }
        public string? ContractNumber { get; set; }
        public string? ContractDate { get; set; }
        public int ContractType { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string DocDate { get; set; }
        public string? SpecCode { get; set; }
        public string FileName { get; set; }
    }
}
