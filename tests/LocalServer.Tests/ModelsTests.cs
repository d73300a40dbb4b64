/*
 * Checks how receipt and card-terminal models render text, and how terminal replies, PDF bookmark
 * titles and separated byte runs are parsed. Receipt models emit one command per line, which Lines
 * rebuilds for the expected value. Terminal messages are fields joined by the 0x1C separator.
 * Reply builds a reply of that shape, so parsing can be checked against known values and against a
 * reply that is too short.
 */
using System.Text;
using LocalServer.Models;
using LocalServer.Models.CashRegister;
using LocalServer.Models.Pdf;
using LocalServer.Models.POS;
using LocalServer.Models.Scanner.POS;
using Xunit;

namespace LocalServer.Tests
{
    public class ModelsTests
    {
        private static string Lines(params string[] lines) => string.Join(Environment.NewLine, lines);

        [Fact]
        public void BonModelBuildsReceiptText()
        {
            // With no Payments the model writes one Cash total of price times quantity, 1.50 × 2 =
            // 3.00. An empty VatGroup is written as Б and an empty UnpNumber as
            // Consts.DefaultUnpNumber.
            var items = new[] { new BonItemModel { Name = "Хляб", VatGroup = "", Price = 1.50m, Qty = 2 } };
            var bon = new BonModel { OperatorNumber = "1", OperatorPassword = "0000", UnpNumber = "", Items = items };
            // Amounts are interpolated so the expected text carries the current culture's decimal
            // separator.
            Assert.Equal(Lines(
                $"FiscalBonStart;1;0000;{Consts.DefaultUnpNumber}",
                $"FiscalBonItem;Хляб;;Б;{1.50m};{2m}",
                $"FiscalBonTotal;;;Cash;{3.00m}",
                "FiscalBonEnd"), bon.ToString());

            // Given payments are written as they are; Multiplier scales quantities and payments, not prices.
            bon.Multiplier = 2;
            bon.UnpNumber = "DT000001-0001-0000123";
            bon.Payments = new[]
            {
                new BonPaymentModel { PaymentMethod = CashRegisterPaymentMethod.Card, Amount = 1m },
                new BonPaymentModel { PaymentMethod = CashRegisterPaymentMethod.Cash, Amount = 0.5m },
            };
            // Traced: quantity 2 × 2 = 4, Card 1 × 2 = 2 and Cash 0.5 × 2 = 1.0, each payment on
            // its own total line in the given order; the items' 1.50 × 4 = 6 plays no part.
            Assert.Equal(Lines(
                "FiscalBonStart;1;0000;DT000001-0001-0000123",
                $"FiscalBonItem;Хляб;;Б;{1.50m};{4m}",
                $"FiscalBonTotal;;;Card;{2m}",
                $"FiscalBonTotal;;;Cash;{1.0m}",
                "FiscalBonEnd"), bon.ToString());
        }

        [Fact]
        public void StornoBonModelCarriesBaseReceiptAndNegativeSigns()
        {
            var storno = new StornoBonModel
            {
                OperatorNumber = "1",
                OperatorPassword = "0000",
                BaseBonNumber = "15",
                BaseBonDateTime = new DateTime(2025, 2, 1, 10, 20, 30),
                BaseBonFiscalMemoryNo = "02345678",
                Items = new[] { new BonItemModel { Name = "Хляб", VatGroup = "А", Price = 1.50m, Qty = 2 } },
            };
            // A storno adds, after tabs, R0 with the base number and its time as dd-MM-yy
            // HH:mm:ss, then the fiscal memory number. Quantity and total turn negative, 2 to -2
            // and 3.00 to -3.00, while the price stays positive.
            Assert.Equal(Lines(
                $"FiscalBonStart;1;0000;{Consts.DefaultUnpNumber}\tR0,15,01-02-25 10:20:30\t02345678",
                $"FiscalBonItem;Хляб;;А;{1.50m};{-2m}",
                $"FiscalBonTotal;;;Cash;{-3.00m}",
                "FiscalBonEnd"), storno.ToString());
        }

        [Fact]
        public void RequestForSaleSeparatesFieldsWithFs()
        {
            var request = new RequestForTransactionMessage
            {
                SequentialNumber = 5,
                TransactionType = TransactionTypeEnum.Sale,
                TransactionAmount1 = 12.5m,
                AmountCurrency = "975",
                AuthorizationCode = "123",
                LanguageID = LanguageEnum.Bulgarian,
                PrintData = "Текст",
            };
            // In the first field, sequence 5 is padded to 0005 and Sale is written as 01. The
            // amount 12.5 goes out in hundredths as 1250, and the authorization code is padded to
            // six digits as 000123.
            var fields = new[]
            {
                "000000" + "0005" + "01" + "1" + "00", "1250", "", "+0", "975", "", "", "", "000123", "", "",
                "", "", "", "", "10", "1Текст\x0c", "", "", "", "", "", "", "", "", "",
            };
            Assert.Equal(string.Join("\x1c", fields), request.ToString());

            // Absent amount and currency leave their slots empty.
            var empty = new RequestForTransactionMessage().ToString().Split('\x1c');
            // An unset request still has all 26 slots, with +0 in slot 3.
            Assert.Equal((26, "", "+0", ""), (empty.Length, empty[1], empty[3], empty[4]));
        }

        /// <summary>
        /// Builds an ASCII reply of the given number of 0x1C-separated elements, dropping values
        /// whose index does not fit, which is how a short reply is made.
        /// </summary>
        private static byte[] Reply(int elements)
        {
            var parts = Enumerable.Range(0, elements).Select(i => "").ToArray();
            // Header traced: identifier, terminal and source 01, 02 and 03, sequence 0005, type
            // 01, flag 02, transaction 000123, batch 0007, then twelve digits of date and time.
            parts[0] = "01" + "02" + "03" + "0005" + "01" + "02" + "000123" + "0007" + "150324093000";
            var values = new Dictionary<int, string>
            {
                [3] = "1250", [4] = "975", [5] = "C", [6] = "4111********1111", [10] = "A1B2C3", [11] = "TID00001",
                [12] = "MID000000000001", [13] = "PHARMACY", [14] = "APPROVED", [21] = "123456789012", [33] = "IVAN IVANOV",
            };
            foreach (var v in values.Where(v => v.Key < elements))
            {
                parts[v.Key] = v.Value;
            }
            return Encoding.ASCII.GetBytes(string.Join("\x1c", parts));
        }

        [Fact]
        public void AnswerToTransactionParsesReply()
        {
            var answer = new AnswerToTransactionMessage();
            answer.Parse(Reply(34));
            Assert.Equal(("01", "02", "03", 5), (answer.Identifier, answer.TerminalId, answer.SourceId, answer.SequentialNumber));
            Assert.Equal(TransactionTypeEnum.Sale, answer.TransactionType);
            Assert.Equal(TransactionFlagEnum.TransactionAcceptedWithAuthorization, answer.TransactionFlag);
            Assert.Equal((123, 7), (answer.TransactionNumber, answer.BatchNumber));
            Assert.Equal(new DateTime(2024, 3, 15, 9, 30, 0), answer.TransactionDateTime);
            // Element 3's 1250 reads back in hundredths as 12.50, and C in element 5 maps to
            // Contactless.
            Assert.Equal(12.50m, answer.TransactionAmount);
            Assert.Equal("975", answer.AmountCurrency);
            Assert.Equal(CardDataSourceEnum.Contactless, answer.CardDataSource);
            Assert.Equal("4111********1111", answer.CardNumber);
            Assert.Equal("A1B2C3", answer.AuthorizationCode);
            Assert.Equal(("TID00001", "MID000000000001", "PHARMACY"), (answer.TID, answer.MID, answer.CompanyName));
            Assert.Equal("123456789012", answer.RRN);
            Assert.Equal("IVAN IVANOV", answer.CardHolderName);

            // A reply without the card holder's element is refused.
            Assert.Throws<IndexOutOfRangeException>(() => new AnswerToTransactionMessage().Parse(Reply(22)));
        }

        [Fact]
        public void MessageErrorDecodesIso88595Text()
        {
            // Without the code-page provider .NET cannot get ISO-8859-5 by name.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            var text = Encoding.GetEncoding("iso-8859-5").GetBytes("Грешна карта");
            // The message is eight ASCII header characters, the ISO-8859-5 text, then 0x03;
            // DisplayMessage must hold only the text between them.
            var message = Encoding.ASCII.GetBytes("E0000000").Concat(text).Append((byte)0x03).ToArray();

            var error = new MessageError();
            error.Parse(message);

            Assert.Equal("Грешна карта", error.DisplayMessage);
        }

        [Fact]
        public void PdfBookmarkTitleReadsPageAndCoordinates()
        {
            var title = new PdfBookmarkTitle { Page = "3  XYZ 72 540" };
            // The doubled space between the number and XYZ must not shift the coordinates.
            Assert.Equal((3, 72f, 540f), (title.PageNumber, title.Llx, title.Lly));

            // Missing coordinates read as 0, and a blank or non-numeric text gives page 0 instead
            // of throwing.
            var partial = new PdfBookmarkTitle { Page = "7 XYZ 72" };
            Assert.Equal((7, 72f, 0f), (partial.PageNumber, partial.Llx, partial.Lly));

            var blank = new PdfBookmarkTitle { Page = " " };
            Assert.Equal((0, 0f, 0f), (blank.PageNumber, blank.Llx, blank.Lly));

            Assert.Equal(0, new PdfBookmarkTitle { Page = "Fit" }.PageNumber);
        }

        [Fact]
        public void SplitKeepsEmptyChunks()
        {
            // Adjacent separators yield an empty chunk and the trailing one adds another, so three
            // separators give four chunks; each chunk is a sequence, hence ToArray.
            var chunks = new byte[] { 1, 0x1c, 0x1c, 2, 3, 0x1c }.Split(0x1c).Select(c => c.ToArray()).ToArray();
            Assert.Equal(new[] { new byte[] { 1 }, new byte[0], new byte[] { 2, 3 }, new byte[0] }, chunks);
        }
    }
}
