/*
 * Builds a POS request-for-transaction message. The properties hold the field values, and ToString
 * writes a fixed-width header followed by FS-separated fields in the numbered order, ending with a
 * trailing FS. Null optional values become empty text, so separator positions stay put. ToJson
 * gives an indented JSON dump.
 */
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Text.Json;

namespace LocalServer.Models.POS
{
    public class RequestForTransactionMessage
    {
        /// <summary>
        /// The defaults are already two characters wide because ToString writes these string fields
        /// exactly as stored.
        /// </summary>
        public RequestForTransactionMessage()
        {
            this.Identifier = "00";
            this.TerminalId = "00";
            this.SourceId = "00";
            this.PrinterFlag = PrinterFlagEnum.ReceiptPrintedByThePOSTerminal;
            this.CashierId = "00";
        }

        public string Identifier { get; set; }
        public string TerminalId { get; set; }
        public string SourceId { get; set; }
        /// <summary>
        /// Written as four digits, e.g. 7 becomes "0007"; values above 9999 widen the header.
        /// </summary>
        public int SequentialNumber { get; set; }
        public TransactionTypeEnum TransactionType { get; set; }
        /// <summary>
        /// Written as the enum's integer value with no padding.
        /// </summary>
        public PrinterFlagEnum PrinterFlag { get; set; }
        public string CashierId { get; set; }
        /// <summary>
        /// Six digits, e.g. 42 gives "000042"; null writes nothing and shortens the header.
        /// </summary>
        public int? TransactionNumber { get; set; }
        /// <summary>
        /// Given in major units and written multiplied by 100 with no decimals, e.g. 12.5 becomes
        /// "1250". The invariant culture keeps output independent of machine settings.
        /// </summary>
        public decimal? TransactionAmount1 { get; set; }
        /// <summary>
        /// Null writes "+0"; otherwise a plus sign and the value, e.g. 2 gives "+2".
        /// </summary>
        public int? AmountExponent { get; set; }
        /// <summary>
        /// Zero-padded to three characters, e.g. "36" becomes "036"; null gives an empty field.
        /// </summary>
        public string AmountCurrency { get; set; }
        /// <summary>
        /// Zero-padded to six characters; null leaves the field empty.
        /// </summary>
        public string AuthorizationCode { get; set; }
        public string InputLabel { get; set; }
        public string InsurancePolicyNumber { get; set; }
        public string InstallmentsNumber { get; set; }
        /// <summary>
        /// This value and MaximumInputLength are two digits each, written back to back with
        /// MaskInputData in one field, e.g. 4, 12 and mask value 1 give "04121".
        /// </summary>
        public int? MinimumInputLength { get; set; }
        public int? MaximumInputLength { get; set; }
        public MaskInputDataEnum? MaskInputData { get; set; }
        /// <summary>
        /// Integer value padded to two digits; null writes nothing.
        /// </summary>
        public LanguageEnum? LanguageID { get; set; }
        /// <summary>
        /// When set, written as "1", the text and a form-feed character; null leaves the field
        /// empty.
        /// </summary>
        public string PrintData { get; set; }
        public string CashierID2 { get; set; }
        /// <summary>
        /// Unlike TransactionAmount1, it is not scaled by 100 and uses the current culture's
        /// default formatting.
        /// </summary>
        public decimal? TransactionAmount2 { get; set; }
        [MaxLength(600)]
        public string PayservicesData { get; set; }
        public string TransactionActivationCode { get; set; }
        [MaxLength(35)]
        public string InstantPaymentReference { get; set; }
        [MaxLength(200)]
        public string QRCodeData { get; set; }
        /// <summary>
        /// Two-digit integer value, or empty when null.
        /// </summary>
        public SpecificProcessingFlagEnum? SpecificProcessingFlag { get; set; }
        [MaxLength(1000)]
        public string RadcomTransportationSpecificData { get; set; }


        /// <summary>
        /// MaxLength attributes are not enforced here; values are written as given.
        /// </summary>
        public override string ToString()
        {
            // Scale factor turning TransactionAmount1 into minor units.
            var m = 100;

            // Runs of consecutive FS characters leave empty fields between the numbered ones;
            // adding or removing one shifts every later field's position.
            return $"{Identifier:00}" // 1
                + $"{TerminalId:00}" // 2
                + $"{SourceId:00}" // 3
                + $"{SequentialNumber:0000}" // 4

                + $"{ (int)TransactionType:00}" // 5
                + $"{ (int)PrinterFlag}" // 6
                + $"{CashierId:00}" // 7
                + $"{TransactionNumber.PadLeftIfNotNull(6)}" // 8

                + (char)MessageChars.FS // Separator
                + $"{(TransactionAmount1 * m)?.ToString("0", CultureInfo.InvariantCulture)}" // 9
                + (char)MessageChars.FS // Separator
                + (char)MessageChars.FS // Separator

                + (AmountExponent != null ? "+" + AmountExponent.PadLeftIfNotNull(1) : "+0") // 10
                + (char)MessageChars.FS // Separator
                + $"{AmountCurrency.PadLeftIfNotNull(3)}" // 11

                + (char)MessageChars.FS // Separator
                + (char)MessageChars.FS // Separator
                + (char)MessageChars.FS // Separator
                + (char)MessageChars.FS // Separator

                + $"{AuthorizationCode.PadLeftIfNotNull(6)}" // 12

                + (char)MessageChars.FS // Separator
                + (char)MessageChars.FS // Separator
                + (char)MessageChars.FS // Separator
                + $"{InputLabel}" // 13
                + (char)MessageChars.FS // Separator
                + $"{InsurancePolicyNumber}" // 14
                + (char)MessageChars.FS // Separator
                + $"{InstallmentsNumber}" // 15
                + (char)MessageChars.FS // Separator
                + $"{MinimumInputLength.PadLeftIfNotNull(2)}" // 16
                + $"{MaximumInputLength.PadLeftIfNotNull(2)}" // 17
                + $"{(MaskInputData != null ? ((int?)MaskInputData).PadLeftIfNotNull(1) : "")}" // 18
                + (char)MessageChars.FS // Separator
                + $"{((int?)LanguageID).PadLeftIfNotNull(2)}" // 19
                + (char)MessageChars.FS // Separator
                + $"{(PrintData != null ? $"1{PrintData}{(char)MessageChars.FF}" : "")}" // 20
                + (char)MessageChars.FS // Separator
                + $"{CashierID2}" // 21
                + (char)MessageChars.FS // Separator
                + $"{TransactionAmount2}" // 22
                + (char)MessageChars.FS // Separator
                + $"{PayservicesData}" // 23
                + (char)MessageChars.FS // Separator
                + $"{TransactionActivationCode}" // 24
                + (char)MessageChars.FS // Separator
                + $"{InstantPaymentReference}" // 25
                + (char)MessageChars.FS // Separator
                + $"{QRCodeData}" // 26
                + (char)MessageChars.FS // Separator
                + $"{((int?)SpecificProcessingFlag).PadLeftIfNotNull(2)}" // 27
                + (char)MessageChars.FS // Separator
                + $"{RadcomTransportationSpecificData}" // 28
                + (char)MessageChars.FS; // Separator
        }

        public string ToJson()
        {
            var jsonOptions = new JsonSerializerOptions { WriteIndented = true };
            return JsonSerializer.Serialize(this, jsonOptions);
        }
    }
}
