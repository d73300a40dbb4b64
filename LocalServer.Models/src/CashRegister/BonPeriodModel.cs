/*
 * Selects a device by memory number and a date range; dates left unset stay DateTime.MinValue.
 */
namespace LocalServer.Models.CashRegister
{
    public class BonPeriodModel
    {
        public string? DeviceMemoryNumber { get; set; }
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
    }
}
