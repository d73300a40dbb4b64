/*
 * Carries the result of a cash register command: a result code serialized by name, optional device
 * and receipt numbers, device time, raw and extended data, and a device list.
 */
using System.Text.Json.Serialization;

namespace LocalServer.Models.CashRegister
{
    public class ResponseModel
    {
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public CashRegisterResultCode ResultCode { get; set; }
        public string? ErrorMessage { get; set; }
        public string? RawResponse { get; set; }
        public string? CashRegisterNo { get; set; }
        public string? FiscalMemoryNo { get; set; }
        public string? BonNo { get; set; }
        public DateTime? CashRegisterDateTime { get; set; }
        public string? ExtendedData { get; set; }
        public string? Json { get; set; }
        public DeviceInfoModel[]? DeviceList { get; set; }
    }
}
