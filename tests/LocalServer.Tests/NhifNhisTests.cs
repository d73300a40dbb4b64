/*
 * Drives the NHIF and NHIS controllers directly, reading ActionResult values without an HTTP
 * pipeline. Settings.Default.DemoMode is shared state that chooses between canned demo replies,
 * marked (TEST), and the live path, so every test sets it before its first call. A fresh
 * controller is built for each call, so anything a later call relies on, such as an uploaded
 * report's file id, has to outlive the controller instance.
 */
using System.Text;
using System.Text.RegularExpressions;
using LocalServer.Models.NHIF;
using LocalServer.Models.NHIS;
using LocalServer.UI.Wpf.Controllers;
using LocalServer.UI.Wpf.Properties;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace LocalServer.Tests
{
    // PIS.dll and NZIS.dll are the stand-ins from stubs/, built beside the test assembly.
    public class NhifNhisTests
    {
        private static NHIFController Nhif() => new NHIFController(NullLogger<NHIFController>.Instance);

        [Fact]
        public void ListNotifications_DemoReadsResource_LiveAsksPisForEgnDateAndPractice()
        {
            Settings.Default.DemoMode = true;
            // Demo mode accepts null options, and the two notifications it returns are fixed demo
            // data.
            var demo = Nhif().ListNotifications(null).Value.Notifications;

            Assert.Equal(2, demo.Count);
            Assert.Equal("2211223344-20240531-1", demo[0].FileId);
            Assert.Equal("2024-05-01", demo[0].FromDate);
            Assert.Equal("UTF-8", demo[1].Encoding);

            Settings.Default.DemoMode = false;
            // Live file ids join the practice code, the end date as yyyyMMdd and a running index,
            // so the second one ends in -2. The period runs from the first day of the end date's
            // month to the end date.
            var live = Nhif().ListNotifications(new NotificationOptions { EGN = "7501010000", EndDate = new DateTime(2025, 3, 31), PracticeCode = "1234567890" }).Value.Notifications;

            Assert.Equal(2, live.Count);
            Assert.Equal("1234567890-20250331-2", live[1].FileId);
            Assert.Equal("2025-03-31", live[1].TaxDate);
            Assert.Equal("2025-03-01", live[1].FromDate);
            Assert.Equal("2025-03-31", live[1].ТoDate);
            Assert.Equal("2", live[1].InvoiceType);
            Assert.Equal("12", live[1].Rcz);
            Assert.Equal("1234567890", live[1].RczNo);
            Assert.Equal("2", live[1].Activity);
            // FileData is Base64 of text that must carry the requested EGN as an egn attribute.
            Assert.Contains("egn=\"7501010000\"", Encoding.UTF8.GetString(Convert.FromBase64String(live[1].FileData)));
        }

        [Fact]
        public void Uploads_SendContentsToPis_EmptyContentsAreReportedAsErrors()
        {
            Settings.Default.DemoMode = true;
            // The size in the reply is the content length: <invoice/> has 10 characters and
            // <report>1</report> has 18.
            var invoice = Nhif().UploadElectronicInvoice(new ElectronicInvoiceOptions { Contents = "<invoice/>", UserId = "u", LZNumber = "1" }).Value;
            // Empty contents come back as an error result with a value, not as a thrown exception.
            var emptyInvoice = Nhif().UploadElectronicInvoice(new ElectronicInvoiceOptions { Contents = "" }).Value;
            var report = Nhif().UploadPISReport(new PISOptions { Contents = "<report>1</report>" }).Value;
            var emptyReport = Nhif().UploadPISReport(new PISOptions { Contents = "" }).Value;

            Assert.False(invoice.IsError);
            Assert.Contains("size=10 (TEST)", invoice.AdditionalInformation);
            Assert.True(emptyInvoice.IsError);
            Assert.Contains("empty", emptyInvoice.AdditionalInformation);
            Assert.False(report.IsError);
            Assert.Contains("size=18 (TEST)", report.AdditionalInformation);
            Assert.True(emptyReport.IsError);

            Settings.Default.DemoMode = false;
            // A fresh Guid name keeps the temp-file check below from being misled by a file left
            // by another run.
            var name = "report-" + Guid.NewGuid();
            // Financial contents are Base64, so size=4 counts the four decoded bytes; the live
            // reply carries no TEST marker.
            var finance = Nhif().UploadFinancialReport(new FinancialReportOptions { Contents = Convert.ToBase64String(new byte[] { 1, 2, 3, 4 }), FileName = name }).Value;
            var emptyFinance = Nhif().UploadFinancialReport(new FinancialReportOptions { Contents = "" }).Value;

            Assert.False(finance.IsError);
            Assert.Contains("size=4", finance.AdditionalInformation);
            Assert.DoesNotContain("TEST", finance.AdditionalInformation);
            // No file named FileName plus .pdf may remain in the temp folder once the call
            // returns.
            Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), name + ".pdf")));
            Assert.True(emptyFinance.IsError);
            Assert.Equal("Грешка при изпращане", emptyFinance.Message);
        }

        [Fact]
        public void CheckPISReport_KnowsTheIdAnUploadGave_NotAnUnknownOne()
        {
            Settings.Default.DemoMode = true;
            var upload = Nhif().UploadPISReport(new PISOptions { Contents = "<report/>" }).Value;
            // The id is taken from the digits after file_id= in the upload reply, then looked up
            // through a new controller.
            var fileId = Regex.Match(upload.AdditionalInformation, @"file_id=(\d+)").Groups[1].Value;

            var known = Nhif().CheckPISReport(new PISReportOptions { FileId = fileId }).Value;
            var unknown = Nhif().CheckPISReport(new PISReportOptions { FileId = "999999" }).Value;

            Assert.False(known.IsError);
            // size=9 is the length of <report/>.
            Assert.Contains("file_id=" + fileId + " status=ACCEPTED size=9", known.AdditionalInformation);
            Assert.True(unknown.IsError);
        }

        [Fact]
        public void UploadFinancialReport_RefusesFileNameOutsideTempFolder()
        {
            Settings.Default.DemoMode = true;
            // A relative name that climbs out of the temp folder is refused with 400 Bad Request
            // even in demo mode, so the body is in result.Result, not result.Value.
            var result = Nhif().UploadFinancialReport(new FinancialReportOptions { Contents = "AQID", FileName = "../outside" });

            var refused = Assert.IsType<BadRequestObjectResult>(result.Result);
            var body = Assert.IsType<FinancialReportResult>(refused.Value);
            Assert.True(body.IsError);
            Assert.Equal("Невалидно име на файл", body.AdditionalInformation);
        }

        [Fact]
        public void Nhis_GetTokenThenSendXml_WithoutTokenIsAnError()
        {
            Settings.Default.DemoMode = true;
            var controller = new NHISController(NullLogger<NHISController>.Instance);
            var token = controller.GetToken().Value;

            Assert.False(token.IsError);
            Assert.StartsWith("nzis-test-", token.Token);

            // The reply counts UTF-8 bytes, not characters: <тест/> has 7 characters, but each
            // Cyrillic letter takes two bytes, giving 11.
            var sent = controller.SendXml(new NHISOptions { URL = "https://nhis.test/api", Token = token.Token, Contents = "<тест/>" }).Value;
            // An empty token is reported inside AdditionalInformation rather than thrown.
            var noToken = controller.SendXml(new NHISOptions { URL = "https://nhis.test/api", Token = "", Contents = "<a/>" }).Value;

            Assert.Equal("OK https://nhis.test/api received 11 bytes of XML (TEST)", sent.AdditionalInformation);
            Assert.Contains("ERROR", noToken.AdditionalInformation);
        }
    }
}
