/*
 * Exposes HTTP POST actions that pass monthly notifications, electronic invoices, financial
 * reports and monthly PIS reports between the local client and native PisClient functions. Each
 * action takes a JSON body and writes any document payload to a temporary file, whose path the
 * native call receives. It then turns the returned ANSI string pointer into a .NET string and maps
 * that reply to a result object. Settings.Default.DemoMode is read on every request: depending on
 * the action it swaps in an embedded sample file, picks a Test entry point, or is passed straight
 * through as a flag. A reply counts as failed whenever it contains "ERROR" in any letter case.
 */
using LocalServer.Models;
using LocalServer.Models.NHIF;
using LocalServer.UI.Wpf.NHIF;
using LocalServer.UI.Wpf.Properties;

using Microsoft.AspNetCore.Mvc;

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;
using System.Windows;

namespace LocalServer.UI.Wpf.Controllers
{
    /// <summary>
    /// Upload and check actions report a reply containing "ERROR" as HTTP 200 with IsError set. A
    /// 400 comes only from a catch block or from the file-name check in UploadFinancialReport.
    /// </summary>
    public class NHIFController : BaseApiController
    {
        /// <summary>
        /// Passed as the first argument of every PisClient call in this controller, so all requests
        /// carry the same software code.
        /// </summary>
        private const string SoftwareCode = "PIS_SOFTWARE_CODE_PLACEHOLDER";

        /// <summary>
        /// The logger is stored in _logger, which this class uses but does not declare, so it comes
        /// from BaseApiController.
        /// </summary>
        public NHIFController(Microsoft.Extensions.Logging.ILogger<NHIFController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Извличане на месечни известия от ТРЗ сървъра
        /// </summary>
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        public ActionResult<NotificationData> ListNotifications([FromBody] NotificationOptions options)
        {
            // Everything below is covered by this try, including the native call and the line
            // parsing. Any failure therefore ends as a 400 carrying the exception message.
            try
            {
                // This only controls logging. A null body still reaches the branches below, and
                // outside demo mode it throws on options.EGN.
                if (options != null)
                {
                    _logger.LogInformation(JsonSerializer.Serialize(options));
                }

                string notificationList;

                // In demo mode the reply is read from an embedded text resource instead of the
                // native call, so the same parsing runs on sample data.
                if (Settings.Default.DemoMode)
                {
                    // The resource must be UTF-8 text in the same tab-and-CRLF layout the native
                    // reply uses. If the name does not match an embedded resource, the stream is
                    // null and the StreamReader constructor throws, which the outer catch turns
                    // into a 400.
                    using (Stream stream = this.GetType().Assembly.GetManifestResourceStream("LocalServer.UI.Wpf.Data.notification.txt"))
                    using (StreamReader sr = new StreamReader(stream, Encoding.UTF8))
                    {
                        notificationList = sr.ReadToEnd();
                    }
                }
                else
                {
                    try
                    {
                        // Queries MONTH_NOTIF_INFO for rows whose ACC_DATE equals the request's
                        // end date, formatted as four-digit year, month and day joined by hyphens,
                        // for the given EGN and practice code. Marshal.PtrToStringAnsi returns
                        // null for a zero pointer, which would make the Split below throw.
                        notificationList = Marshal.PtrToStringAnsi(PisClient.GetMonthNotifPisSharpPtr(SoftwareCode,
                                                                                                      options.EGN,
                                                                                                      "MONTH_NOTIF_INFO",
                                                                                                      "=",
                                                                                                      "ACC_DATE",
                                                                                                      options.EndDate.ToString("yyyy-MM-dd"),
                                                                                                      "",
                                                                                                      false,
                                                                                                      options.PracticeCode));
                    }
                    catch (Exception x)
                    {
                        // The exception is logged here with its raw message and rethrown. The
                        // outer catch then logs it a second time under its own message and builds
                        // the 400.
                        _logger.LogError(x, x.Message);
                        throw;
                    }
                }

                List<MonthlyNotification> notifications = new List<MonthlyNotification>();

                // Rows are separated by CRLF only. Empty rows, including the one after a trailing
                // CRLF, are dropped, so an empty reply yields an empty list rather than an error.
                var items = notificationList.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var item in items)
                {
                    // Splitting with StringSplitOptions.None keeps empty fields in place, so
                    // column indexes stay fixed. A row with fewer than 19 fields throws
                    // IndexOutOfRangeException and the whole request fails with 400.
                    var values = item.Split(new string[] { "\t" }, StringSplitOptions.None);

                    // Columns are picked by position, not in order. Column 1 is FileId and 3 to 5
                    // are the dates; column 6 goes to InvoiceType, while 7 and 8 go to Rcz and
                    // RczNo. Columns 15, 16 and 18 hold the file data, its encoding and the
                    // activity, and columns 0, 2, 9 to 14 and 17 are not read.
                    MonthlyNotification notification = new MonthlyNotification()
                    {
                        FileId = values[1], // file_id
                        TaxDate = values[3], // tax_date
                        FromDate = values[4], // from_date
                        ТoDate = values[5], // to_date
                        Rcz = values[7], // rzok
                        RczNo = values[8], // rzok_no
                        InvoiceType = values[6], // partia
                        FileData = values[15], // file_data
                        Encoding = values[16], // encoding
                        Activity = values[18]  // activity
                    };

                    notifications.Add(notification);
                }



                // All parsed rows are returned in reply order, with no filtering or deduplication.
                return new NotificationData() { Notifications = notifications };
            }
            catch (Exception x)
            {
                _logger.LogError(x, "Грешка при извличане на месечните известия");
                return BadRequest(x.Message);
            }
        }

        /// <summary>
        /// Изпращане на електронна фактура на сървъра на РЗОК
        /// </summary>
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        public ActionResult<ElectronicInvoiceResult> UploadElectronicInvoice([FromBody] ElectronicInvoiceOptions options)
        {
            // A null body makes options.Contents throw here, which ends in the catch below as a
            // 400.
            try
            {
                // GetTempFileName creates an empty, uniquely named file, which WriteAllText then
                // overwrites with the payload as UTF-8 text. The native client receives only the
                // path.
                string temporaryFile = Path.GetTempFileName();
                System.IO.File.WriteAllText(temporaryFile, options.Contents);

                // There is no separate Test entry point here: DemoMode is passed as the last
                // argument instead.
                string result = Marshal.PtrToStringAnsi(PisClient.UploadElInvoiceSharpPtr(SoftwareCode,
                                                                                          options.UserId,
                                                                                          options.LZNumber,
                                                                                          options.Purpose,
                                                                                          temporaryFile,
                                                                                          "",
                                                                                          Settings.Default.DemoMode));
                // The file is deleted only after the native call has returned, because it has to
                // exist while the call runs with just its path.
                System.IO.File.Delete(temporaryFile);

                // Any occurrence of ERROR in any letter case marks a failure. For example, a reply
                // "Error: invalid XML" becomes "ERROR: INVALID XML" after ToUpper and matches. The
                // raw reply is kept in AdditionalInformation either way, and both outcomes are
                // HTTP 200.
                if (result.ToUpper().Contains("ERROR"))
                {
                    return new ElectronicInvoiceResult()
                    {
                        IsError = true,
                        Message = " Документът НЕ е изпратен. Възникна грешка при изпращане!.",
                        AdditionalInformation = result
                    };
                }

                return new ElectronicInvoiceResult() { IsError = false, Message = " Документът е изпратен.", AdditionalInformation = result };
            }
            catch (Exception x)
            {
                _logger.LogError(x, "Грешка при изпращане на електронна фактура");
                return BadRequest(x.Message);
            }
        }

        /// <summary>
        /// Изпращане на финансов отчет на сървъра на РЗОК
        /// </summary>
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        public ActionResult<FinancialReportResult> UploadFinancialReport([FromBody] FinancialReportOptions options)
        {
            string temporaryFile;
            // When the client supplies a FileName, the PDF is written to the temp directory under
            // that name plus ".pdf". Without one, a GUID name is used.
            if (options?.FileName != null)
            {
                // GetFullPath normalizes both sides, so the prefix check compares resolved paths.
                // A FileName of "..\report" resolves to the temp directory's parent, and an
                // absolute FileName replaces the temp path entirely in Path.Combine. Both fail
                // StartsWith and get a 400 before anything is written.
                string tempPath = Path.GetFullPath(Path.GetTempPath());
                temporaryFile = Path.GetFullPath(Path.Combine(tempPath, options.FileName + ".pdf"));
                if (!temporaryFile.StartsWith(tempPath, StringComparison.OrdinalIgnoreCase))
                {
                    return BadRequest(new FinancialReportResult()
                    {
                        AdditionalInformation = "Невалидно име на файл",
                        IsError = true,
                        Message = "Грешка при изпращане"
                    });
                }
                // Any leftover file of the same name is removed before writing. This runs before
                // the try, so an exception here is not turned into a FinancialReportResult.
                if (System.IO.File.Exists(temporaryFile))
                {
                    System.IO.File.Delete(temporaryFile);
                }
            }
            else
            {
                // The GUID makes the name unique per request, so no existence check is needed on
                // this branch.
                temporaryFile = Path.GetTempPath() + Guid.NewGuid().ToString() + ".pdf";
            }

            FinancialReportResult result = new FinancialReportResult();
            // The whole request is logged, Base64 contents included. A null body serializes as
            // null here and then fails on options.Contents inside the try below.
            _logger.LogInformation(JsonSerializer.Serialize(options));

            try
            {
                // Contents must be valid Base64. Invalid text throws FormatException, which the
                // catch turns into a 400 with IsError set, and the finally still runs.
                System.IO.File.WriteAllBytes(temporaryFile, Convert.FromBase64String(options.Contents));

                IntPtr resultPtr;

                // Demo and live modes call different entry points with identical argument lists,
                // so any change to the arguments has to be made in both calls.
                if (Settings.Default.DemoMode)
                {
                    resultPtr = PisClient.UploadFinanceSharpPtrTest(SoftwareCode,
                                                               options.UserId,
                                                               options.LZNumber,
                                                               options.Uin,
                                                               options.ContractNumber,
                                                               options.ContractDate,
                                                               options.ContractType.ToString(),
                                                               options.SpecCode,
                                                               options.StartDate,
                                                               options.EndDate,
                                                               options.Purpose,
                                                               temporaryFile,
                                                               "",
                                                               "",
                                                               options.DocDate,
                                                               "",
                                                               "-1,550,950,150,100;");
                }
                else
                {
                    resultPtr = PisClient.UploadFinanceSharpPtr(SoftwareCode,
                                                                    options.UserId,
                                                                    options.LZNumber,
                                                                    options.Uin,
                                                                    options.ContractNumber,
                                                                    options.ContractDate,
                                                                    options.ContractType.ToString(),
                                                                    options.SpecCode,
                                                                    options.StartDate,
                                                                    options.EndDate,
                                                                    options.Purpose,
                                                                    temporaryFile,
                                                                    "",
                                                                    "",
                                                                    options.DocDate,
                                                                    "",
                                                                    "-1,550,950,150,100;");
                }

                // The pointer from either entry point is converted the same way. A zero pointer
                // gives null, and the ToUpper below then throws into the catch.
                string postResult = Marshal.PtrToStringAnsi(resultPtr);

                // The same ERROR rule as the other actions applies: a matching reply gives HTTP
                // 200 with IsError true, not a 400.
                if (postResult.ToUpper().Contains("ERROR"))
                {
                    result = new FinancialReportResult()
                    {
                        AdditionalInformation = postResult,
                        IsError = true,
                        Message = "Грешка при изпращане"
                    };
                }
                else
                {
                    result = new FinancialReportResult()
                    {
                        AdditionalInformation = postResult,
                        IsError = false,
                        Message = "Документът е изпратен успешно"
                    };
                }

                return result;
            }
            catch (Exception x)
            {
                // The 400 here carries a FinancialReportResult body, with the exception message in
                // AdditionalInformation.
                _logger.LogError(x, "Грешка при изпращане на финансов отчет");
                result = new FinancialReportResult() { AdditionalInformation = x.Message, IsError = true, Message = "Грешка при изпращане" };
                return BadRequest(result);
            }
            finally
            {
                // This runs on success and on every caught error, so once the try is entered the
                // decoded PDF does not outlive the request. File.Delete does nothing if the file
                // was never written.
                System.IO.File.Delete(temporaryFile);
            }
        }

        /// <summary>
        /// Проверка за статуса на отчет в ПИС
        /// </summary>
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        public ActionResult<PISResult> CheckPISReport([FromBody] PISReportOptions options)
        {
            // This action has no try/catch, so an exception from the native call, or a null reply
            // reaching ToUpper, is not converted into a 400 here.
            string checkResult;
            // Queries the REPORT_FILE view for the row whose file_id equals options.FileId. Demo
            // mode uses the Test entry point and live mode the other one, with the same arguments
            // in both.
            if (Settings.Default.DemoMode)
            {
                checkResult = Marshal.PtrToStringAnsi(PisClient.GetViewPisSharpPtrTest(SoftwareCode,
                                                                                       options.UserId,
                                                                                       "REPORT_FILE",
                                                                                       "=",
                                                                                       "file_id",
                                                                                       options.FileId,
                                                                                       "",
                                                                                       options.LZNumber));
            }
            else
            {
                checkResult = Marshal.PtrToStringAnsi(PisClient.GetViewPisSharpPtr(SoftwareCode,
                                                                                options.UserId,
                                                                                "REPORT_FILE",
                                                                                "=",
                                                                                "file_id",
                                                                                options.FileId,
                                                                                "",
                                                                                options.LZNumber));
            }

            PISResult response = new PISResult();

            // A reply containing ERROR in any case is reported as IsError, and anything else
            // counts as checked. Both outcomes are HTTP 200 with the raw reply in
            // AdditionalInformation.
            if (checkResult.ToUpper().Contains("ERROR"))
            {
                response.IsError = true;
                response.Message = " Документът НЕ може да бъде проверен. Възникна грешка при изпращане!.";
                response.AdditionalInformation = checkResult;
            }
            else
            {
                response.IsError = false;
                response.Message = " Документът е проверен.";
                response.AdditionalInformation = checkResult;
            }

            return response;
        }

        /// <summary>
        /// Изпращане на месечен отчет на сървъра на РЗОК
        /// </summary>
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        public ActionResult<PISResult> UploadPISReport([FromBody] PISOptions options)
        {
            // The report is written as UTF-8 text, which matches the "UTF-8" encoding argument
            // passed to the native call below.
            string temporaryFile = Path.GetTempFileName();
            System.IO.File.WriteAllText(temporaryFile, options.Contents);

            string result;
            // Demo mode selects the Test entry point; the arguments are identical in both
            // branches.
            if (Settings.Default.DemoMode)
            {
                result = Marshal.PtrToStringAnsi(PisClient.UploadOtchetSharpPtrTest(SoftwareCode,
                                                                                    options.UserId,
                                                                                    temporaryFile,
                                                                                    options.Purpose,
                                                                                    "",
                                                                                    "UTF-8",
                                                                                    options.LZNumber));
            }
            else
            {
                result = Marshal.PtrToStringAnsi(PisClient.UploadOtchetSharpPtr(SoftwareCode,
                                                                                       options.UserId,
                                                                                       temporaryFile,
                                                                                       options.Purpose,
                                                                                       "",
                                                                                       "UTF-8",
                                                                                       options.LZNumber));
            }
            // The temporary file is removed once the native call has returned.
            System.IO.File.Delete(temporaryFile);

            PISResult response;

            // The same ERROR rule applies as in the other actions. Both outcomes return HTTP 200
            // with the raw reply in AdditionalInformation.
            if (result.ToUpper().Contains("ERROR"))
            {
                response = new PISResult()
                {
                    IsError = true,
                    Message = " Документът НЕ е изпратен. Възникна грешка при изпращане!.",
                    AdditionalInformation = result
                };
            }
            else
            {
                response = new PISResult()
                {
                    IsError = false,
                    Message = " Документът е изпратен. Можете да проверите статуса му в системата ПИС.",
                    AdditionalInformation = result
                };
            }

            return response;
        }
    }
}
