/*
 * Renders a cash-register receipt as newline-joined, semicolon-separated lines. The header comes
 * first, then one FiscalBonItem line per item, one FiscalBonTotal line per payment, and the
 * FiscalBonEnd marker.
 */
using System;
using System.Linq;

namespace LocalServer.Models.CashRegister
{
    public class BonModel
    {
        /// <summary>
        /// Multiplies each item's Qty and each payment Amount, including the cash fallback; 1
        /// leaves them unchanged.
        /// </summary>
        public int Multiplier { get; set; } = 1;
        public string DeviceMemoryNumber { get; set; }

        private string _unpNumber = Consts.DefaultUnpNumber;
        public string UnpNumber
        {
            get => _unpNumber;
            // Null or empty input falls back to Consts.DefaultUnpNumber, so the header never
            // carries a blank UNP field.
            set => _unpNumber = string.IsNullOrEmpty(value) ? Consts.DefaultUnpNumber : value;
        }

        public string OperatorNumber { get; set; } = "";
        public string OperatorPassword { get; set; } = "";
        public BonItemModel[] Items { get; set; }
        public BonPaymentModel[] Payments { get; set; }

        protected virtual string GetHeader()
        {
            return $"FiscalBonStart;{OperatorNumber};{OperatorPassword};{UnpNumber}";
        }

        private string GetItems()
        {
            return string.Join(Environment.NewLine, Items.Select(i => $"FiscalBonItem;{i.Name};;{i.VatGroup};{i.Price};{Multiplier * i.Qty}"));
        }

        private string GetPayments()
        {
            // With no payments, one cash payment of the sum of Qty × Price is used, e.g. 2 × 1.5
            // plus 1 × 4 gives 7. Items must be non-null.
            var payments = Payments != null && Payments.Length > 0
                ? Payments
                : new[] { new BonPaymentModel { PaymentMethod = CashRegisterPaymentMethod.Cash, Amount = Items.Sum(i => i.Qty * i.Price) } };
            return string.Join(Environment.NewLine, payments.Select(p => $"FiscalBonTotal;;;{p.PaymentMethod};{p.Amount * Multiplier}"));
        }

        private string GetFooter()
        {
            return "FiscalBonEnd";
        }

        public override string ToString()
        {
            return string.Join(Environment.NewLine, GetHeader(), GetItems(), GetPayments(), GetFooter());
        }
    }
}
