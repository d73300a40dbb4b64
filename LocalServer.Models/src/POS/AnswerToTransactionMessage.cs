/*
 * Decodes a POS terminal's transaction answer. Parse splits the raw bytes on the FS separator,
 * reads a fixed-width ASCII header from the first field and takes the rest by field index, filling
 * the properties in place. ToJson then dumps the filled object as indented JSON. ExpirationDate is
 * never set by Parse.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text.Json;

namespace LocalServer.Models.POS
{
    public class AnswerToTransactionMessage
    {
        public string Identifier { get; set; }
        public string TerminalId { get; set; }
        public string SourceId { get; set; }
        public int SequentialNumber { get; set; }
        public TransactionTypeEnum TransactionType { get; set; }
        public TransactionFlagEnum TransactionFlag { get; set; }
        public int TransactionNumber { get; set; }
        public int BatchNumber { get; set; }
        public DateTime TransactionDateTime { get; set; }
        public decimal TransactionAmount { get; set; }
        public string AmountCurrency { get; set; }
        public CardDataSourceEnum CardDataSource { get; set; }
        public string CardNumber { get; set; }
        public string ExpirationDate { get; set; }
        [MaxLength(15)]
        public string MID { get; set; }
        public string CompanyName { get; set; }
        [MaxLength(25)]
        public string DisplayMessage { get; set; }
        public string CardHolderName { get; set; }
        [MaxLength(6)]
        public string AuthorizationCode { get; set; }
        [MaxLength(12)]
        public string RRN { get; set; }
        [MaxLength(8)]
        public string TID { get; set; }

        /// <summary>
        /// Needs at least 34 FS-separated fields and a first field of at least 36 characters;
        /// shorter input throws. Header offsets: 0 identifier, 2 terminal, 4 source, 6 sequence
        /// (4), 10 type, 12 flag, 14 transaction number (6), 20 batch (4), 24 timestamp (12).
        /// MaxLength limits are not checked.
        /// </summary>
        public void Parse(byte[] message)
        {
            var dataElements = message.Split((byte)MessageChars.FS).ToArray();

            var m0 = System.Text.Encoding.ASCII.GetString(dataElements[0].ToArray());

            Identifier = m0.Substring(0, 2);
            TerminalId = m0.Substring(2, 2);
            SourceId = m0.Substring(4, 2);
            SequentialNumber = Convert.ToInt32(m0.Substring(6, 4));
            // Enum.Parse reads the two digits as a numeric value, e.g. "01" gives the member
            // valued 1; undefined values still parse.
            TransactionType = Enum.Parse<TransactionTypeEnum>(m0.Substring(10, 2));
            TransactionFlag = Enum.Parse<TransactionFlagEnum>(m0.Substring(12, 2));
            TransactionNumber = Convert.ToInt32(m0.Substring(14, 6));
            BatchNumber = Convert.ToInt32(m0.Substring(20, 4));
            // Layout is day, month, two-digit year, hours, minutes, seconds; a null provider means
            // the current culture.
            TransactionDateTime = DateTime.ParseExact(m0.Substring(24, 12), "ddMMyyHHmmss", null);


            AuthorizationCode = System.Text.Encoding.ASCII.GetString(dataElements[10].ToArray());

            TID = System.Text.Encoding.ASCII.GetString(dataElements[11].ToArray());

            // Field 3 holds minor units: "1250" becomes 12.50. Convert.ToDecimal uses the current
            // culture.
            TransactionAmount = (Convert.ToDecimal(System.Text.Encoding.ASCII.GetString(dataElements[3].ToArray())) / 100m);

            AmountCurrency = System.Text.Encoding.ASCII.GetString(dataElements[4].ToArray());

            // Only the first character of field 5 is used, cast by its char code to the enum; an
            // empty field throws.
            CardDataSource = (CardDataSourceEnum)(System.Text.Encoding.ASCII.GetString(dataElements[5].ToArray())[0]);

            CardNumber = System.Text.Encoding.ASCII.GetString(dataElements[6].ToArray());

            MID = System.Text.Encoding.ASCII.GetString(dataElements[12].ToArray());

            CompanyName = System.Text.Encoding.ASCII.GetString(dataElements[13].ToArray());

            DisplayMessage = System.Text.Encoding.ASCII.GetString(dataElements[14].ToArray());

            CardHolderName = System.Text.Encoding.ASCII.GetString(dataElements[33].ToArray());

            RRN = System.Text.Encoding.ASCII.GetString(dataElements[21].ToArray());
        }

        public string ToJson()
        {
            var jsonOptions = new JsonSerializerOptions { WriteIndented = true };
            return JsonSerializer.Serialize(this, jsonOptions);
        }
    }
}
