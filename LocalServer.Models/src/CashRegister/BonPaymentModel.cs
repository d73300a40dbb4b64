/*
 * Pairs a payment method with an amount, and the method is serialized to JSON by name, such as
 * "Card" instead of 2.
 */
using System.Text.Json.Serialization;

namespace LocalServer.Models.CashRegister
{
    public class BonPaymentModel
    {
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public CashRegisterPaymentMethod PaymentMethod { get; set; }
        public decimal Amount { get; set; }
    }
}
