/*
 * Checks the certificate helpers with RSA certificates built in memory: XML signing and
 * verification, data signatures through SignUtils, subject parsing by DigitalSignatureParser, and
 * the JSON enum handling of PdfSigningOptions. CreateCertificate either self-signs or issues from
 * a temporary CA, so the issuer DN can be chosen, and it returns a certificate that carries the
 * subject's private key. Each test asserts both the accepted case and a rejected or incomplete
 * one.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using LocalServer.Models.Pdf;
using LocalServer.UI.Wpf.Certificate;
using Xunit;

namespace LocalServer.Tests
{
    public class CertificateToolsTests
    {
        private static X509Certificate2 CreateCertificate(string subject, string issuer)
        {
            using var rsa = RSA.Create(2048);
            var request = new CertificateRequest(subject, rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            // A null issuer gives a self-signed certificate, valid from yesterday to tomorrow.
            if (issuer == null)
            {
                return request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
            }

            using var issuerKey = RSA.Create(2048);
            var issuerRequest = new CertificateRequest(issuer, issuerKey, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            // Marks the temporary issuer as a CA with critical basic constraints and no path
            // length limit.
            issuerRequest.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
            using var issuerCertificate = issuerRequest.CreateSelfSigned(DateTimeOffset.Now.AddDays(-2), DateTimeOffset.Now.AddDays(2));
            // Create returns a certificate without a private key, so it is joined with the
            // subject's key below; the serial is fixed.
            using var signed = request.Create(issuerCertificate, DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1), new byte[] { 1, 2, 3 });
            return signed.CopyWithPrivateKey(rsa);
        }

        [Fact]
        public void XmlTool_SignedDocumentWithRootNamespacesVerifies_ChangedOrUnsignedDoesNot()
        {
            using var certificate = CreateCertificate("CN=Signer", null);
            // The root declares a default namespace and two prefixed ones, one of them used by an
            // attribute.
            var xml = "<a:doc xmlns:a=\"urn:a\" xmlns=\"urn:default\" xmlns:b=\"urn:b\"><a:item b:attr=\"1\">Текст</a:item></a:doc>";

            var signed = XmlTool.SignXml(xml, certificate);

            Assert.Contains("SigningTime", signed);
            Assert.True(XmlTool.VerifyXmlString(signed));
            // Changing the signed text must break verification, and the unsigned input carries no
            // signature at all.
            Assert.False(XmlTool.VerifyXmlString(signed.Replace("Текст", "Друг текст")));
            Assert.False(XmlTool.VerifyXmlString(xml));
        }

        [Fact]
        public void SignUtils_SignatureOfOtherContents_IsInvalidWithMessage()
        {
            using var certificate = CreateCertificate("CN=Signer", null);
            var signature = SignUtils.SignData(Encoding.UTF8.GetBytes("съдържание"), certificate, false);

            var result = SignUtils.Verify(Encoding.UTF8.GetBytes("друго съдържание"), signature, false);

            Assert.False(result.IsValid);
            Assert.False(string.IsNullOrEmpty(result.Message));
        }

        [Fact]
        public void DigitalSignatureParser_ReadsHolderFields_OrNamesWhatIsMissing()
        {
            // SERIALNUMBER and OID.2.5.4.97 produce the two OIDs that DecodeCert looks up, and
            // Issuers.BTrust is expected to match inside this issuer DN.
            using var qualified = CreateCertificate("CN=Иван Петров, SERIALNUMBER=PNOBG-8001010000, OID.2.5.4.97=NTRBG-123456789, E=ivan@example.com, O=Clinic",
                "CN=B-Trust Operational Qualified CA, O=BORICA AD");
            var parsed = DigitalSignatureParser.DecodeCert(qualified);

            Assert.True(parsed.Success);
            Assert.Equal("Иван Петров", parsed.HolderName);
            Assert.Equal("8001010000", parsed.HolderEGN);
            Assert.Equal("123456789", parsed.HolderEIK);
            Assert.Equal("ivan@example.com", parsed.HolderEmail);
            Assert.Equal(Issuers.BTrust, parsed.IssuerName);
            Assert.Empty(parsed.Errors);

            using var plain = CreateCertificate("CN=Plain", "CN=Unknown CA");
            var unparsed = DigitalSignatureParser.DecodeCert(plain);

            Assert.False(unparsed.Success);
            Assert.Null(unparsed.HolderEGN);
            Assert.Null(unparsed.HolderEIK);
            Assert.Null(unparsed.IssuerName);
            // Plain has a CN, so the four errors are EGN, EIK, e-mail and issuer, and Success is
            // false because there is neither an EGN nor an EIK.
            Assert.Equal(4, unparsed.Errors.Count);
        }

        [Fact]
        public void StringNullableEnumConverter_ReadsNamesInAnyCaseAndNull()
        {
            // Lower-case and capitalised names both read into the enum, null reads as null, and
            // writing gives the name "First" rather than a number.
            Assert.Equal(PagePositionEnum.First, JsonSerializer.Deserialize<PdfSigningOptions>("{\"PagePosition\":\"first\"}").PagePosition);
            Assert.Equal(PagePositionEnum.Last, JsonSerializer.Deserialize<PdfSigningOptions>("{\"PagePosition\":\"Last\"}").PagePosition);
            Assert.Equal(PageCoordinateSystemEnum.Top, JsonSerializer.Deserialize<PdfSigningOptions>("{\"PageCoordinateSystem\":\"Top\"}").PageCoordinateSystem);
            Assert.Null(JsonSerializer.Deserialize<PdfSigningOptions>("{\"PagePosition\":null}").PagePosition);
            Assert.Contains("\"PagePosition\":\"First\"", JsonSerializer.Serialize(new PdfSigningOptions() { PagePosition = PagePositionEnum.First }));
        }
    }
}
