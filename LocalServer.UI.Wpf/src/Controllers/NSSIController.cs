/*
 * Sends sick-leave XML to a SOAP service over HTTPS with client-certificate authentication, either
 * to store it (Upload) or only to check it (Validate). In demo mode both actions return an
 * embedded sample XML reply without contacting the service. Otherwise they build a
 * transport-secured BasicHttpBinding, attach the certificate returned by
 * CertificateTools.SelectCertificate, call the service method and return its XML reply in
 * SickLeaveResult.Contents. Failures in the live path come back as HTTP 200 with IsError set,
 * while the outer catch returns 400.
 */
using LocalServer.Models.NSSI;
using LocalServer.UI.Wpf.Certificate;
using LocalServer.UI.Wpf.Properties;
using MelnoLin.UploadSvc;

using Microsoft.AspNetCore.Mvc;

using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;

namespace LocalServer.UI.Wpf.Controllers
{
    public class NSSIController : BaseApiController
    {
        public NSSIController(Microsoft.Extensions.Logging.ILogger<NSSIController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Изпращане на болничен лист към НОИ
        /// </summary>
        /// <returns>SickLeaveResult</returns>
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        public ActionResult<SickLeaveResult> Upload([FromBody] SickLeave sickLeave)
        {
            try
            {
                // The demo branch ignores the request body entirely, so it succeeds even for a
                // null sickLeave.
                if (Settings.Default.DemoMode)
                {
                    // If the resource name does not match, the stream is null and the StreamReader
                    // constructor throws. That exception reaches the outer catch and becomes a
                    // 400.
                    using (Stream stream = this.GetType().Assembly.GetManifestResourceStream("LocalServer.UI.Wpf.Data.nssi_result_all_ok_izdavane.xml"))
                    using (StreamReader sr = new StreamReader(stream, Encoding.UTF8))
                    {
                        return new SickLeaveResult() { Contents = sr.ReadToEnd(), IsError = false };
                    }
                }

                try
                {
                    // Transport mode secures the channel with TLS, and the client certificate set
                    // below authenticates the caller at the HTTPS level.
                    BasicHttpBinding myBinding = new BasicHttpBinding();
                    myBinding.Security.Mode = BasicHttpSecurityMode.Transport;
                    myBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Certificate;
                    myBinding.Security.Message.ClientCredentialType = BasicHttpMessageCredentialType.Certificate;

                    var client = new ePCUploadDataOnlineSoapClient(myBinding, new EndpointAddress("https://ebenefits.nssi.bg/ePCWSUploadDataOnline/ePCUploadDataOnline.asmx"));

                    // The binding is rebuilt and a certificate selected on every request. Whatever
                    // SelectCertificate returns is attached unchanged.
                    X509Certificate2 certificate = CertificateTools.SelectCertificate();

                    client.ClientCredentials.ClientCertificate.Certificate = certificate;

                    // The full sick-leave XML is written to the log. A null sickLeave throws here
                    // and is reported through the inner catch.
                    _logger.LogInformation($"Съдържание на болничния лист: [{sickLeave.Contents}]");
                    // ePCLoadSaveXML receives the XML string, and its return value is passed back
                    // verbatim as Contents.
                    string contents = client.ePCLoadSaveXML(sickLeave.Contents);

                    return new SickLeaveResult() { Contents = contents, IsError = false };
                }
                catch (Exception x)
                {
                    // Failures in the live path are returned as HTTP 200 with IsError set and the
                    // exception message appended. They are not logged.
                    return new SickLeaveResult() { IsError = true, Message = $"Грешка при изпращане на болничен лист {x.Message}" };
                }
            }
            catch (Exception x)
            {
                _logger.LogError(x, "Грешка при изпращане на болничен лист");
                return BadRequest(x.Message);
            }
        }

        /// <summary>
        /// Проверка на болничен лист в НОИ
        /// </summary>
        /// <returns>SickLeaveResult</returns>
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        public ActionResult<SickLeaveResult> Validate([FromBody] SickLeave sickLeave)
        {
            try
            {
                // Validate mirrors Upload but reads a different embedded sample reply in demo
                // mode.
                if (Settings.Default.DemoMode)
                {
                    using (Stream stream = this.GetType().Assembly.GetManifestResourceStream("LocalServer.UI.Wpf.Data.result_ok_notok_izdavane.xml"))
                    using (StreamReader sr = new StreamReader(stream, Encoding.UTF8))
                    {
                        return new SickLeaveResult() { Contents = sr.ReadToEnd(), IsError = false };
                    }
                }

                try
                {
                    BasicHttpBinding myBinding = new BasicHttpBinding();
                    myBinding.Security.Mode = BasicHttpSecurityMode.Transport;
                    myBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Certificate;
                    myBinding.Security.Message.ClientCredentialType = BasicHttpMessageCredentialType.Certificate;

                    var client = new ePCUploadDataOnlineSoapClient(myBinding, new EndpointAddress("https://ebenefits.nssi.bg/ePCWSUploadDataOnline/ePCUploadDataOnline.asmx"));

                    X509Certificate2 certificate = CertificateTools.SelectCertificate();

                    client.ClientCredentials.ClientCertificate.Certificate = certificate;

                    _logger.LogInformation($"Съдържание на болничния лист: [{sickLeave.Contents}]");
                    // Calling ePCTestXMLData is the only difference from Upload's live path; its
                    // XML reply is returned as Contents.
                    string contents = client.ePCTestXMLData(sickLeave.Contents);

                    return new SickLeaveResult() { Contents = contents, IsError = false };
                }
                catch (Exception x)
                {
                    return new SickLeaveResult() { IsError = true, Message = $"Грешка при проверка на болничен лист {x.Message}" };
                }
            }
            catch (Exception x)
            {
                // This is reached only from the demo branch, because the live path catches its own
                // exceptions.
                _logger.LogError(x, "Грешка при проверка на болничен лист");
                return BadRequest(x.Message);
            }
        }
    }
}
