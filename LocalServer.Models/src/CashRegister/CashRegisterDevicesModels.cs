/*
 * Describe cash register devices for JSON exchange. DeviceInfosModel wraps an array of
 * DeviceInfoModel, and each entry gives a device type, device numbers, a communication type and
 * both serial and TCP connection fields.
 */
using System.Text.Json.Serialization;

namespace LocalServer.Models.CashRegister
{
    public class DeviceInfosModel
    {
        public DeviceInfoModel[]? Items { get; set; }
    }

    public class DeviceInfoModel
    {
        /// <summary>
        /// Device and communication types are serialized as names such as "Daisy" or "ctTcp".
        /// </summary>
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public CashRegisterDeviceType DeviceType { get; set; }
        public string? DeviceMemoryNumber { get; set; }
        public string? DeviceNumber { get; set; }
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public CashRegisterCommunicationType CommunicationType { get; set; }
        public string? ComPort { get; set; }
        public string? BaudRate { get; set; }
        public string? IpAddress { get; set; }
        public int IpPort { get; set; }
    }
}
