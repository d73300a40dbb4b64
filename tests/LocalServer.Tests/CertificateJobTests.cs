/*
 * Tests the signing and verification paths of CertificateController and the XML, JSON and PDF
 * helpers, using the demo certificate embedded in the UI assembly. Each test loads its own copy of
 * the PFX, signs with a helper, and then checks the result through the controller or on its own
 * with iTextSharp, Base64Url decoding or the certificate's RSA public key. The PDF tests build
 * small two-page documents in memory and read back the signature fields to check coverage, hash
 * algorithm, signing certificate and position.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using iTextSharp.text;
using iTextSharp.text.pdf;
using LocalServer.Models.Certificate;
using LocalServer.Models.Pdf;
using LocalServer.UI.Wpf.Certificate;
using LocalServer.UI.Wpf.Controllers;
using LocalServer.UI.Wpf.Pdf;
using LocalServer.UI.Wpf.Properties;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace LocalServer.Tests
{
    public class CertificateJobTests
    {
        private readonly CertificateController _controller = new CertificateController(NullLogger<CertificateController>.Instance);

        /// <summary>
        /// Each call returns a new certificate loaded with an empty password, and the caller
        /// disposes it. If the resource name changes, the stream is null and CopyTo throws.
        /// </summary>
        private static X509Certificate2 DemoCertificate()
        {
            using var stream = typeof(CertificateController).Assembly.GetManifestResourceStream("LocalServer.UI.Wpf.Data.demoCertificate.pfx");
            using var memory = new MemoryStream();
            stream.CopyTo(memory);
            return new X509Certificate2(memory.ToArray(), "", X509KeyStorageFlags.Exportable);
        }

        [Fact]
        public void SelectCertificate_InDemoMode_ReturnsTheDemoCertificate()
        {
            // Settings.Default is shared across the process, so DemoMode stays true for any test
            // that runs after this one.
            Settings.Default.DemoMode = true;
            using var demo = DemoCertificate();

            var result = _controller.SelectCertificate().Value;

            Assert.False(result.IsError);
            Assert.Equal(demo.Subject, result.Subject);
            Assert.Equal(demo.Issuer, result.Issuer);
            Assert.Equal(demo.Thumbprint, result.Thumbprint);
            Assert.True(demo.HasPrivateKey);
        }

        [Fact]
        public void SignData_ThenVerifyData_IsValid_AndContentsThatAreNotBase64Give400()
        {
            using var demo = DemoCertificate();
            var contents = Convert.ToBase64String(Encoding.UTF8.GetBytes("данни за подпис"));
            // The signature is made directly with SignUtils over the decoded bytes, so only
            // verification goes through the controller.
            var signature = Convert.ToBase64String(SignUtils.SignData(Convert.FromBase64String(contents), demo, false));

            var verified = _controller.VerifyData(new VerifyDataOptions() { Contents = contents, Signature = signature }).Value;
            // Contents that are not valid Base64 give a 400 result whose body is a VerifyResult
            // with IsValid false, which is why .Result is read instead of .Value.
            var refused = _controller.VerifyData(new VerifyDataOptions() { Contents = "не е base64", Signature = signature }).Result;

            Assert.True(verified.IsValid);
            var badRequest = Assert.IsType<BadRequestObjectResult>(refused);
            Assert.False(((VerifyResult)badRequest.Value).IsValid);
        }

        [Fact]
        public void SignXml_ThenVerify_IsTrue()
        {
            using var demo = DemoCertificate();
            var signed = XmlTool.SignXml("<Document><Patient>Иван</Patient></Document>", demo);

            Assert.True(_controller.Verify(new XmlData() { xml = signed }).Value);
        }

        [Fact]
        public void JsonTool_Sign_GivesCompactJwsOfTheJson_CheckedWithThePublicKey()
        {
            using var demo = DemoCertificate();
            var json = "{\"patient\":\"Иван\"}";

            var jws = JsonTool.Sign(json, demo);

            var parts = jws.Split('.');
            Assert.Equal(3, parts.Length);
            // The protected header must name RS256, and the payload must be the JSON unchanged,
            // not detached or altered.
            Assert.Contains("\"RS256\"", Encoding.UTF8.GetString(Jose.Base64Url.Decode(parts[0])));
            Assert.Equal(json, Encoding.UTF8.GetString(Jose.Base64Url.Decode(parts[1])));
            // The signing input is the ASCII of the encoded header.payload, checked with SHA-256
            // and PKCS#1 v1.5 padding as RS256 requires.
            Assert.True(demo.GetRSAPublicKey().VerifyData(Encoding.ASCII.GetBytes(parts[0] + "." + parts[1]), Jose.Base64Url.Decode(parts[2]),
                HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
        }

        /// <summary>
        /// Each page carries an anchored chunk, so the document holds link annotations as well as
        /// text.
        /// </summary>
        private static byte[] CreatePdf(int pages)
        {
            using var output = new MemoryStream();
            var document = new Document(PageSize.A4);
            PdfWriter.GetInstance(document, output);
            document.Open();
            for (int page = 1; page <= pages; page++)
            {
                if (page > 1) document.NewPage();
                document.Add(new Paragraph(new Chunk("Страница " + page).SetAnchor("https://example.org/" + page)));
            }
            document.Close();
            return output.ToArray();
        }

        private static float[] SignAndCheck(PdfSigningOptions options)
        {
            using var demo = DemoCertificate();
            var signed = PDFTools.SignDocument(CreatePdf(2), options, demo);
            var reader = new PdfReader(signed);
            var names = reader.AcroFields.GetSignatureNames();

            Assert.Single(names);
            // Coverage of the whole document shows that nothing was appended after signing.
            Assert.True(reader.AcroFields.SignatureCoversWholeDocument(names[0]));

            var pkcs7 = reader.AcroFields.VerifySignature(names[0]);
            Assert.True(pkcs7.Verify());
            Assert.Equal("SHA256", pkcs7.GetHashAlgorithm());
            Assert.Equal(demo.RawData, pkcs7.SigningCertificate.GetEncoded());
            // Positions come back as page, llx, lly, urx, ury for each widget, so one widget gives
            // exactly five values.
            return reader.AcroFields.GetFieldPositions(names[0]);
        }

        [Fact]
        public void SignPdf_VisibleSignatureStandsOnItsPageAndRectangle_OrHasNone()
        {
            var height = PageSize.A4.Height;

            var first = SignAndCheck(new PdfSigningOptions() { IsVisible = true, PagePosition = PagePositionEnum.First, Rectangle = "50,60,200,110" });
            Assert.Equal(new float[] { 1, 50, 60, 200, 110 }, first);

            var lastFromTop = SignAndCheck(new PdfSigningOptions() { IsVisible = true, PagePosition = PagePositionEnum.Last, Rectangle = "50,60,200,110", PageCoordinateSystem = PageCoordinateSystemEnum.Top });
            // With Top coordinates y counts from the top edge, so y 60..110 becomes
            // height-110..height-60; with A4 height 842 that is 732..782.
            Assert.Equal(new float[] { 2, 50, height - 110, 200, height - 60 }, lastFromTop);

            var annotation = SignAndCheck(new PdfSigningOptions() { IsVisible = true, VisualizatonType = "annotation", Rectangle = "70,80,220,130" });
            // Without a PagePosition the signature lands on the last page, which is page 2 here.
            Assert.Equal(new float[] { 2, 70, 80, 220, 130 }, annotation);

            var invisible = SignAndCheck(new PdfSigningOptions() { IsVisible = false });
            // An invisible signature has a zero-width rectangle, so urx minus llx is 0.
            Assert.Equal(0, invisible[3] - invisible[1]);
        }

        [Fact]
        public void SignInternal_AddsASignatureAtTheRequestedRectangle_AndKeepsTheEarlierOne()
        {
            using var demo = DemoCertificate();
            // Default options make the first signature, and SignInternal then adds a second one at
            // 50,60,200,110.
            var signedOnce = PDFTools.SignDocument(CreatePdf(2), new PdfSigningOptions(), demo);

            var reader = new PdfReader(PDFTools.SignInternal(signedOnce, new PdfSigningOptions() { IsVisible = true, Rectangle = "50,60,200,110" }, demo));
            var names = reader.AcroFields.GetSignatureNames();

            Assert.Equal(2, names.Count);
            Assert.All(names, name => Assert.True(reader.AcroFields.VerifySignature(name).Verify()));
            // Only the newest signature covers the whole document, so picking it by coverage finds
            // the one SignInternal added, on page 2.
            Assert.Equal(new float[] { 2, 50, 60, 200, 110 }, reader.AcroFields.GetFieldPositions(names.Single(reader.AcroFields.SignatureCoversWholeDocument)));
        }
    }
}
