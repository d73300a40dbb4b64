/*
 * Tests the NSSI controller's sick-leave upload and validation in demo and live mode, then the
 * generated SOAP client against a one-shot local HTTP server. Demo replies are XML with Item
 * elements whose Status attribute marks each item accepted or refused. Serve starts the server on
 * a free loopback port and lets the caller invoke one client operation. It then hands back the
 * request's body element, so the test can check the operation name, its namespace and the inXML
 * argument together with the parsed result.
 */
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text;
using System.Xml.Linq;
using LocalServer.Models.NSSI;
using LocalServer.UI.Wpf.Controllers;
using LocalServer.UI.Wpf.Properties;
using MelnoLin.UploadSvc;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace LocalServer.Tests
{
    public class NssiTests
    {
        /// <summary>
        /// Namespace of both the operation element and its inXML child in requests, and of the
        /// response elements Serve writes.
        /// </summary>
        private const string Ns = "https://eBenefits.nssi.bg/ePCWSUploadDataOnline";
        /// <summary>
        /// Shared by every test and only read.
        /// </summary>
        private static readonly SickLeave SickLeave = new SickLeave() { Contents = "<SickLeave Number=\"E20260000001\" />" };

        private static NSSIController Controller() => new NSSIController(NullLogger<NSSIController>.Instance);

        [Fact]
        public void Upload_DemoMode_ReturnsReplyWithEveryItemAccepted()
        {
            Settings.Default.DemoMode = true;

            var result = Controller().Upload(SickLeave).Value;

            Assert.False(result.IsError);
            var items = XDocument.Parse(result.Contents).Root.Elements("Item").ToList();
            Assert.NotEmpty(items);
            Assert.All(items, i => Assert.Equal("OK", (string)i.Attribute("Status")));
        }

        [Fact]
        public void Validate_DemoMode_ReturnsReplyWithOneItemAcceptedAndOneRefusedWithReason()
        {
            Settings.Default.DemoMode = true;

            var result = Controller().Validate(SickLeave).Value;

            Assert.False(result.IsError);
            var items = XDocument.Parse(result.Contents).Root.Elements("Item").ToList();
            Assert.Equal(new[] { "OK", "NOTOK" }, items.Select(i => (string)i.Attribute("Status")));
            Assert.False(string.IsNullOrEmpty((string)items[1].Element("Error")));
        }

        [Fact]
        public void UploadAndValidate_LiveWithoutCertificateDialog_EndInTheirErrorResults()
        {
            // In live mode both calls return error results whose messages begin with their own
            // fixed texts, instead of throwing.
            Settings.Default.DemoMode = false;

            var upload = Controller().Upload(SickLeave).Value;
            var validate = Controller().Validate(SickLeave).Value;

            Assert.True(upload.IsError);
            Assert.StartsWith("Грешка при изпращане на болничен лист", upload.Message);
            Assert.True(validate.IsError);
            Assert.StartsWith("Грешка при проверка на болничен лист", validate.Message);
        }

        // Answers one SOAP call on 127.0.0.1 with <op>Response/<op>Result and returns the element of the request body.
        private static XElement Serve(string op, Func<ePCUploadDataOnlineSoapClient, string> call, out string result)
        {
            // Binding port 0 lets the system pick a free port; the probe is stopped at once so
            // HttpListener can take the same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            using var listener = new HttpListener();
            // HttpListener requires prefixes to end with a slash, which the url does.
            listener.Prefixes.Add(url);
            listener.Start();
            // GetContext blocks until one request arrives, so the server runs on a task while the
            // test thread makes the SOAP call.
            var served = Task.Run(() =>
            {
                var context = listener.GetContext();
                var request = XDocument.Load(context.Request.InputStream);
                // The reply wraps <op>Result in <op>Response under Ns, which the client reads as
                // the call's return value.
                var reply = Encoding.UTF8.GetBytes($"<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><{op}Response xmlns=\"{Ns}\"><{op}Result>отговор на {op}</{op}Result></{op}Response></s:Body></s:Envelope>");
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(reply);
                context.Response.Close();
                return request;
            });

            result = call(new ePCUploadDataOnlineSoapClient(new BasicHttpBinding(), new EndpointAddress(url)));
            // served.Result waits for the server task; the single child of the SOAP Body is then
            // the operation element.
            return served.Result.Root.Element(XName.Get("Body", "http://schemas.xmlsoap.org/soap/envelope/")).Elements().Single();
        }

        [Fact]
        public void SoapClient_SendsOperationElementWithInXml_AndReturnsResultOfReply()
        {
            foreach (var (op, call) in new (string, Func<ePCUploadDataOnlineSoapClient, string>)[]
            {
                ("ePCLoadSaveXML", c => c.ePCLoadSaveXML(SickLeave.Contents)),
                ("ePCTestXMLData", c => c.ePCTestXMLData(SickLeave.Contents)),
            })
            {
                // Each operation gets its own listener and port.
                var body = Serve(op, call, out var result);

                Assert.Equal(XName.Get(op, Ns), body.Name);
                Assert.Equal(SickLeave.Contents, (string)body.Element(XName.Get("inXML", Ns)));
                Assert.Equal($"отговор на {op}", result);
            }
        }
    }
}
