/*
 * Exposes HTTP actions that pick a certificate and use it to sign or verify raw data, JSON, XML,
 * PDF and DOCX content. Binary payloads travel as Base64 strings in both directions. Each signing
 * action first calls IsOperationConfirmed. It then gets a certificate in one of three ways: from
 * the embedded demo PFX when Settings.Default.DemoMode is set, from a CertificateTools lookup by
 * egn, eik or thumbprint, or from CertificateTools.SelectCertificate. That certificate goes to
 * SignUtils, JsonTool, XmlTool, PDFTools or DocxTools. Expected outcomes such as a refusal or no
 * matching certificate come back as ordinary results with IsError set, while most thrown failures
 * are logged and turned into 400 responses; the JsonResult alias makes that name mean the model
 * type, not the MVC one.
 */
using LocalServer.Models.Certificate;
using LocalServer.UI.Wpf.Certificate;
using LocalServer.UI.Wpf.Docx;
using LocalServer.UI.Wpf.Pdf;
using LocalServer.UI.Wpf.Properties;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using JsonResult = LocalServer.Models.Certificate.JsonResult;

namespace LocalServer.UI.Wpf.Controllers
{
    /// <summary>
    /// Every action is independent and keeps no state between requests except what Settings.Default
    /// and the injected logger provide.
    /// </summary>
    public class CertificateController : BaseApiController
    {

        #region Constructor

        /// <summary>
        /// The logger is stored in _logger, which is not declared in this class and so comes from
        /// BaseApiController; every action and ResolveCertificate write to it.
        /// </summary>
        public CertificateController(ILogger<CertificateController> logger)
        {
            this._logger = logger;
        }

        #endregion

        #region Actions

        /// <summary>
        /// Избор на сертификат
        /// </summary>
        [HttpGet]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        public ActionResult<CertificateResult> SelectCertificate()
        {
            try
            {
                // In demo mode no certificate has to be installed or chosen, because the PFX
                // embedded in the assembly is used instead.
                if (Settings.Default.DemoMode)
                {
                    using (var stream = new StreamReader(GetType().Assembly.GetManifestResourceStream(@"LocalServer.UI.Wpf.Data.demoCertificate.pfx"), Encoding.UTF8))
                    {
                        // The buffer is sized to the whole resource length and filled from
                        // BaseStream directly, so the bytes are read raw and the UTF8 encoding
                        // given to the StreamReader plays no part; disposing the reader also
                        // closes the resource stream.
                        byte[] file = new byte[stream.BaseStream.Length];
                        stream.BaseStream.Read(file, 0, (int)stream.BaseStream.Length);
                        // Loaded with the default constructor and no password, unlike
                        // ResolveCertificate, which passes an empty password and
                        // X509KeyStorageFlags.Exportable.
                        var certificate = new X509Certificate2(file);
                        _logger.LogInformation("Демо сертификат");
                        return new CertificateResult()
                        {
                            IsError = false,
                            Subject = certificate.Subject,
                            Issuer = certificate.Issuer,
                            Thumbprint = certificate.Thumbprint
                        };
                    }
                }
                // Outside demo mode the certificate comes from CertificateTools.SelectCertificate,
                // and only its Issuer, Subject and Thumbprint are copied into the result.
                var x509Certificate2 = CertificateTools.SelectCertificate();
                return new CertificateResult()
                {
                    IsError = false,
                    Issuer = x509Certificate2.Issuer,
                    Subject = x509Certificate2.Subject,
                    Thumbprint = x509Certificate2.Thumbprint
                };

            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Грешка при избор на подпис " + ex.Message + " " + ex.StackTrace);
                // Any failure, including one raised by the selection, becomes a 400 whose body is
                // only the exception message string rather than a CertificateResult.
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// Подписва данни с електронен сертификат
        /// </summary>
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        public ActionResult<SignResult> SignData([FromBody] DataOptions data)
        {
            try
            {
                // Signing only proceeds after IsOperationConfirmed returns true for this operation
                // text.
                if (IsOperationConfirmed("Подписване с електронен сертификат"))
                {
                    if (Settings.Default.DemoMode)
                    {
                        using (var stream = new StreamReader(GetType().Assembly.GetManifestResourceStream(@"LocalServer.UI.Wpf.Data.demoCertificate.pfx"), Encoding.UTF8))
                        {
                            byte[] file = new byte[stream.BaseStream.Length];
                            stream.BaseStream.Read(file, 0, (int)stream.BaseStream.Length);
                            var certificate = new X509Certificate2(file);
                            _logger.LogInformation("Подписване с демо сертификат");
                            // Contents is Base64-decoded before signing and the signature is
                            // Base64-encoded back; an invalid Base64 string throws
                            // FormatException, which the catch turns into a 400.
                            var signature = SignUtils.SignData(Convert.FromBase64String(data.Contents), certificate, false);
                            return new SignResult()
                            {
                                IsError = false,
                                Data = Convert.ToBase64String(signature)
                            };
                        }
                    }
                    _logger.LogInformation("Подписване с избор на сертификат");
                    var selectedCertificate = CertificateTools.SelectCertificate();
                    var signedData = SignUtils.SignData(Convert.FromBase64String(data.Contents), selectedCertificate, false);
                    return new SignResult()
                    {
                        IsError = false,
                        Data = Convert.ToBase64String(signedData)
                    };
                }

                // Reached only when IsOperationConfirmed returns false; unlike the later signing
                // actions, no refusal result object is built here.
                return null;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Грешка при подписване " + ex.Message + " " + ex.StackTrace);
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// Проверява подписа на данни
        /// </summary>
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        public ActionResult<VerifyResult> VerifyData([FromBody] VerifyDataOptions data)
        {
            try
            {
                _logger.LogInformation("Проверка с избор на сертификат");
                // No certificate is selected in this action: the decoded contents and signature go
                // straight to SignUtils.Verify, and its VerifyResult is returned unchanged.
                var verificationResult = SignUtils.Verify(Convert.FromBase64String(data.Contents),
                    Convert.FromBase64String(data.Signature)
                    , false);
                return verificationResult;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Грешка при подписване " + ex.Message + " " + ex.StackTrace);
                // On failure the body is still a VerifyResult, with IsValid false and IsError
                // true, so callers read the same shape on a 200 and a 400.
                return BadRequest(new VerifyResult()
                {
                    IsError = true,
                    Message = ex.Message,
                    IsValid = false
                });
            }
        }

        /// <summary>
        /// The GET overload does nothing and answers 200 with no body; only the POST overload below
        /// signs, and the two are told apart by HTTP method.
        /// </summary>
        [HttpGet]
        public ActionResult SignJson()
        {
            return Ok();
        }

        /// <summary>
        /// Подписва JSON обект и връща резултата
        /// </summary>
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        [HttpPost]
        public ActionResult<JsonResult> SignJson([FromBody] JsonData data)
        {
            try
            {
                if (IsOperationConfirmed("Подписване с електронен сертификат"))
                {
                    // In demo mode the egn, eik and thumbprint fields of the request are ignored
                    // and the embedded PFX always signs.
                    if (Settings.Default.DemoMode)
                    {
                        using (var stream = new StreamReader(GetType().Assembly.GetManifestResourceStream(@"LocalServer.UI.Wpf.Data.demoCertificate.pfx"), Encoding.UTF8))
                        {
                            byte[] file = new byte[stream.BaseStream.Length];
                            stream.BaseStream.Read(file, 0, (int)stream.BaseStream.Length);
                            var certificate = new X509Certificate2(file);
                            _logger.LogInformation("Подписване с демо сертификат");
                            return new JsonResult()
                            {
                                IsError = false,
                                Thumbprint = certificate.Thumbprint,
                                Contents = JsonTool.Sign(data.json, certificate)
                            };
                        }
                    }

                    // Every branch of the chain below reassigns this, because the first test
                    // covers all three keys blank and the other three cover each non-blank key.
                    X509Certificate2 selectedCertificate = new X509Certificate2();
                    string signedContents = null;
                    // The keys are checked in a fixed order: all blank means interactive
                    // selection, then egn, then eik, then thumbprint. For example, a request with
                    // both egn and thumbprint is signed with the egn lookup, and thumbprint is
                    // never used.
                    if (string.IsNullOrWhiteSpace(data.thumbprint) && string.IsNullOrWhiteSpace(data.egn) && string.IsNullOrWhiteSpace(data.eik))
                    {
                        _logger.LogInformation("Подписване с избор на сертификат");
                        selectedCertificate = CertificateTools.SelectCertificate();
                        signedContents = JsonTool.Sign(data.json, selectedCertificate);
                    }
                    else if (!string.IsNullOrWhiteSpace(data.egn))
                    {
                        _logger.LogInformation("Подписване с избор на сертификат по ЕГН " + data.egn);
                        selectedCertificate = CertificateTools.SelectCertificateByEgn(data.egn);
                        // A lookup that finds nothing ends the request with an ordinary JsonResult
                        // carrying a Message and IsError, not a 400.
                        if (selectedCertificate == null) return new JsonResult() { Message = "Няма достъпни сертификати за това ЕГН", IsError = true };
                        signedContents = JsonTool.Sign(data.json, selectedCertificate);
                    }
                    else if (!string.IsNullOrWhiteSpace(data.eik))
                    {
                        _logger.LogInformation("Подписване с избор на сертификат по ЕИК " + data.eik);
                        selectedCertificate = CertificateTools.SelectCertificateByEIK(data.eik);
                        if (selectedCertificate == null) return new JsonResult() { Message = "Няма достъпни сертификати за това ЕИК", IsError = true };
                        signedContents = JsonTool.Sign(data.json, selectedCertificate);
                    }
                    else if (!string.IsNullOrWhiteSpace(data.thumbprint))
                    {
                        _logger.LogInformation("Подписване със сертификат с thumbprint " + data.thumbprint);
                        selectedCertificate = CertificateTools.FindCertificate(data.thumbprint);
                        if (selectedCertificate == null) return new JsonResult() { Message = "Няма сертификат с такъв отпечатък", IsError = true };
                        signedContents = JsonTool.Sign(data.json, selectedCertificate);
                    }

                    // IsError here only reflects whether JsonTool.Sign produced text, and the
                    // thumbprint reported is the one of whichever certificate the branch chose.
                    return new JsonResult()
                    {
                        IsError = signedContents == null,
                        Thumbprint = selectedCertificate.Thumbprint,
                        Contents = signedContents
                    };
                }
                else
                {
                    // The refusal is a normal result with IsError true; SignJson sets no
                    // MessageCode, unlike Sign, SignPdf and SignDocx.
                    return new JsonResult()
                    {
                        Message = "Операцията е отказана от потребителя",
                        IsError = true
                    };
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Грешка при подписване " + ex.Message + " " + ex.StackTrace);
                // The 400 body is a JsonResult whose Message joins the exception message and its
                // stack trace.
                return BadRequest(new JsonResult() { IsError = true, Message = ex.Message + " " + ex.StackTrace });
            }
        }

        /// <summary>
        /// Подписва XML обект и връща резултата
        /// </summary>
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        [HttpPost]
        public ActionResult<XmlResult> Sign([FromBody] XmlData data)
        {
            try
            {
                if (IsOperationConfirmed("Подписване с електронен сертификат"))
                {
                    // As in SignJson, demo mode bypasses all request keys and signs with the
                    // embedded PFX.
                    if (Settings.Default.DemoMode)
                    {
                        using (var stream = new StreamReader(GetType().Assembly.GetManifestResourceStream(@"LocalServer.UI.Wpf.Data.demoCertificate.pfx"), Encoding.UTF8))
                        {
                            byte[] file = new byte[stream.BaseStream.Length];
                            stream.BaseStream.Read(file, 0, (int)stream.BaseStream.Length);
                            var certificate = new X509Certificate2(file);
                            _logger.LogInformation("Подписване с демо сертификат");

                            return new XmlResult()
                            {
                                IsError = false,
                                Thumbprint = certificate.Thumbprint,
                                Contents = XmlTool.SignXml(data.xml, certificate)
                            };
                        }
                    }

                    X509Certificate2 selectedCertificate = new X509Certificate2();
                    string signedContents = null;
                    // Same precedence as SignJson: all blank means interactive selection,
                    // otherwise egn beats eik and eik beats thumbprint.
                    if (string.IsNullOrWhiteSpace(data.thumbprint) && string.IsNullOrWhiteSpace(data.egn) && string.IsNullOrWhiteSpace(data.eik))
                    {
                        _logger.LogInformation("Подписване с избор на сертификат");
                        selectedCertificate = CertificateTools.SelectCertificate();
                        // Unlike SignJson, the interactive branch here also checks for a null
                        // selection, and returns MessageCode 1 as every not-found branch of this
                        // action does.
                        if (selectedCertificate == null)
                        {
                            return new XmlResult()
                            {
                                Message = "Не е избран сертификат",
                                MessageCode = 1,
                                IsError = true

                            };
                        }
                        signedContents = XmlTool.SignXml(data.xml, selectedCertificate);
                    }
                    else if (!string.IsNullOrWhiteSpace(data.egn))
                    {
                        _logger.LogInformation("Подписване с избор на сертификат по ЕГН " + data.egn);
                        selectedCertificate = CertificateTools.SelectCertificateByEgn(data.egn);
                        if (selectedCertificate == null)
                        {
                            return new XmlResult()
                            {
                                Message = "Няма достъпни сертификати за това ЕГН",
                                MessageCode = 1,
                                IsError = true
                            };
                        }

                        signedContents = XmlTool.SignXml(data.xml, selectedCertificate);
                    }
                    else if (!string.IsNullOrWhiteSpace(data.eik))
                    {
                        _logger.LogInformation("Подписване с избор на сертификат по ЕИК " + data.eik);
                        selectedCertificate = CertificateTools.SelectCertificateByEIK(data.eik);
                        if (selectedCertificate == null)
                        {
                            return new XmlResult()
                            {
                                Message = "Няма достъпни сертификати за това ЕИК",
                                MessageCode = 1,
                                IsError = true
                            };
                        }

                        signedContents = XmlTool.SignXml(data.xml, selectedCertificate);
                    }
                    else if (!string.IsNullOrWhiteSpace(data.thumbprint))
                    {
                        _logger.LogInformation("Подписване със сертификат с thumbprint " + data.thumbprint);
                        selectedCertificate = CertificateTools.FindCertificate(data.thumbprint);
                        if (selectedCertificate == null)
                        {
                            return new XmlResult()
                            {
                                Message = "Няма сертификат с такъв отпечатък",
                                MessageCode = 1,
                                IsError = true
                            };
                        }
                        signedContents = XmlTool.SignXml(data.xml, selectedCertificate);
                    }

                    // Every branch that reaches this point has already returned on a null
                    // certificate, so Thumbprint is read from a certificate that the branch
                    // assigned.
                    return new XmlResult()
                    {
                        IsError = signedContents == null,
                        Thumbprint = selectedCertificate.Thumbprint,
                        Contents = signedContents
                    };
                }
                else
                {
                    // Across Sign, SignPdf and SignDocx the codes are used consistently: 1 when no
                    // certificate is available, 2 for a thrown error and 100 for a refused
                    // operation.
                    return new XmlResult()
                    {
                        Message = "Операцията е отказана от потребителя",
                        MessageCode = 100,
                        IsError = true
                    };
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Грешка при подписване " + ex.Message + " " + ex.StackTrace);
                // Thrown errors become a 400 with MessageCode 2 and a Message that includes the
                // stack trace.
                return BadRequest(new XmlResult() { IsError = true, MessageCode = 2, Message = ex.Message + " " + ex.StackTrace });
            }
        }

        /// <summary>
        /// Връща резултата от валидно подписан обект
        /// </summary>
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        [HttpPost]
        public ActionResult<bool> Verify([FromBody] XmlData data)
        {
            try
            {
                // The XML string is checked by XmlTool.VerifyXmlString and its boolean is the
                // whole response; no certificate is selected.
                return XmlTool.VerifyXmlString(data.xml);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Грешка при валидиране");
                // Failures return the bare exception message as the 400 body, not a boolean.
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// Връща подписан pdf обект
        /// </summary>
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        [HttpPost]
        public ActionResult<PDFResult> SignPdf([FromBody] PdfData data)
        {
            try
            {
                if (IsOperationConfirmed("Подписване с електронен сертификат"))
                {
                    // SignPdf uses a different order from Sign and SignJson: Thumbprint wins
                    // first, then egn, then eik, and only when all are blank does
                    // ResolveCertificate run.
                    X509Certificate2 selectedCertificate = new X509Certificate2();
                    if (!string.IsNullOrWhiteSpace(data?.Thumbprint))
                    {
                        // A thumbprint that matches nothing is not checked inside this branch; the
                        // null result falls through to the shared check after the chain and yields
                        // MessageCode 1.
                        selectedCertificate = CertificateTools.FindCertificate(data?.Thumbprint);
                    }
                    else if (!string.IsNullOrWhiteSpace(data.egn))
                    {
                        _logger.LogInformation("Подписване с избор на сертификат по ЕГН " + data.egn);
                        selectedCertificate = CertificateTools.SelectCertificateByEgn(data.egn);
                        if (selectedCertificate == null) return new PDFResult() { Message = "Няма достъпни сертификати за това ЕГН", MessageCode = 1, IsError = true };

                    }
                    else if (!string.IsNullOrWhiteSpace(data.eik))
                    {
                        _logger.LogInformation("Подписване с избор на сертификат по ЕИК " + data.eik);
                        selectedCertificate = CertificateTools.SelectCertificateByEIK(data.eik);
                        if (selectedCertificate == null) return new PDFResult() { Message = "Няма достъпни сертификати за това ЕИК", MessageCode = 1, IsError = true };
                    }
                    else
                    {
                        // Thumbprint is known to be blank here, so ResolveCertificate skips its
                        // lookup and goes straight to the demo PFX or interactive selection; this
                        // is the only path where SignPdf honours demo mode.
                        selectedCertificate = ResolveCertificate(data?.Thumbprint);
                    }

                    // This single check covers a failed thumbprint lookup and a null from
                    // ResolveCertificate alike.
                    if (selectedCertificate == null)
                    {
                        return new PDFResult()
                        {
                            IsError = true,
                            MessageCode = 1,
                            Message = "Не е избран сертификат"
                        };
                    }
                    // Errors raised while decoding Contents or signing are caught here and
                    // returned as a normal PDFResult with MessageCode 2; they are neither logged
                    // nor turned into a 400.
                    try
                    {
                        // data.Options is passed through unchanged to PDFTools.SignDocument
                        // together with the decoded file bytes.
                        var file = PDFTools.SignDocument(Convert.FromBase64String(data.Contents), data.Options, selectedCertificate);

                        return new PDFResult()
                        {
                            IsError = false,
                            Contents = Convert.ToBase64String(file),
                            Thumbprint = selectedCertificate.Thumbprint
                        };
                    }
                    catch (Exception ex)
                    {
                        return new PDFResult()
                        {
                            IsError = true,
                            Message = ex.Message,
                            MessageCode = 2
                        };
                    }
                }
                // Refusal returns MessageCode 100, matching Sign and SignDocx.
                return new PDFResult() { IsError = true, MessageCode = 100, Message = "Операцията е отказана" };
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Грешка при подписване " + ex.Message + " " + ex.StackTrace);
                // Only failures outside the inner try reach this point, such as the confirmation,
                // the lookups or the selection; the 400 carries no MessageCode and puts the
                // exception text in AdditionalInformation.
                return BadRequest(new PDFResult() { IsError = true, Message = "Грешка при подписване", AdditionalInformation = ex.Message });
            }
        }

        /// <summary>
        /// Връща подписан docx обект
        /// </summary>
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        [HttpPost]
        public ActionResult<DocxResult> SignDocx([FromBody] DocxData data)
        {
            try
            {
                if (IsOperationConfirmed("Подписване с електронен сертификат"))
                {
                    // SignDocx only looks at Thumbprint; there is no egn or eik lookup, and
                    // everything else is left to ResolveCertificate.
                    var selectedCertificate = ResolveCertificate(data?.Thumbprint);

                    if (selectedCertificate == null)
                    {
                        return new DocxResult()
                        {
                            IsError = true,
                            MessageCode = 1,
                            Message = "Не е избран сертификат"
                        };
                    }

                    // There is no inner try here, so a decode or DocxTools failure goes to the
                    // outer catch as a logged 400 with MessageCode 2, unlike the same failure in
                    // SignPdf.
                    var file = DocxTools.Sign(Convert.FromBase64String(data.Contents), data.Options, selectedCertificate);

                    return new DocxResult()
                    {
                        IsError = false,
                        Contents = Convert.ToBase64String(file),
                        Thumbprint = selectedCertificate.Thumbprint
                    };
                }
                return new DocxResult() { IsError = true, MessageCode = 100, Message = "Операцията е отказана" };
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Грешка при подписване " + ex.Message + " " + ex.StackTrace);
                return BadRequest(new DocxResult() { IsError = true, Message = "Грешка при подписване", MessageCode = 2, AdditionalInformation = ex.Message });
            }
        }

        /// <summary>
        /// Resolves a certificate in a fixed order: a non-blank thumbprint is looked up first. If
        /// that yields nothing, the embedded demo PFX is used in demo mode, and otherwise the user
        /// is asked through CertificateTools.SelectCertificate. A null return is possible only from
        /// the lookup or the selection, and callers treat it as no certificate.
        /// </summary>
        private X509Certificate2 ResolveCertificate(string thumbprint)
        {

            X509Certificate2 selectedCertificate = null;
            if (!string.IsNullOrWhiteSpace(thumbprint))
            {
                _logger.LogInformation("Подписване със сертификат с thumbprint " + thumbprint);
                selectedCertificate = CertificateTools.FindCertificate(thumbprint);
            }
            // A thumbprint that matches nothing does not end the request: with demo mode off, a
            // missing thumbprint leads to the interactive selection instead.
            if (selectedCertificate != null)
            {
                return selectedCertificate;
            }
            if (Settings.Default.DemoMode)
            {
                _logger.LogInformation("Подписване с демо сертификат");
                using (var stream = new StreamReader(GetType().Assembly.GetManifestResourceStream(@"LocalServer.UI.Wpf.Data.demoCertificate.pfx"), Encoding.UTF8))
                {
                    byte[] file = new byte[stream.BaseStream.Length];
                    stream.BaseStream.Read(file, 0, (int)stream.BaseStream.Length);
                    // Unlike the actions that load the demo PFX themselves, this one passes an
                    // empty password and the Exportable key-storage flag.
                    selectedCertificate = new X509Certificate2(file, "", X509KeyStorageFlags.Exportable);
                }
            }
            else
            {
                _logger.LogInformation("Подписване с избор на сертификат");
                selectedCertificate = CertificateTools.SelectCertificate();

            }

            return selectedCertificate;
        }

        #endregion

    }
}
