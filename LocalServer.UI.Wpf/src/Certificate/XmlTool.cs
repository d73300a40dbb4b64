using System;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace LocalServer.UI.Wpf.Certificate
{
    public class XmlTool
    {
        private const string SignatureId = "Signature";
        private const string SignedPropertiesId = "SignedProperties";

        /// <summary>
        /// Appends an enveloped XML-DSig signature (RSA-SHA256) to the document's root. The
        /// signature also covers the SignedProperties with the signing time, and KeyInfo carries
        /// the certificate.
        /// </summary>
        public static string SignXml(string xml, X509Certificate2 cert)
        {
            var doc = new XmlDocument() { PreserveWhitespace = true };
            doc.LoadXml(xml);

            var signedXml = new SignaturePropertiesSignedXml(doc, SignatureId, SignedPropertiesId);
            signedXml.SigningKey = cert.GetRSAPrivateKey();
            signedXml.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA256Url;

            var documentReference = new Reference("") { DigestMethod = SignedXml.XmlDsigSHA256Url };
            documentReference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            signedXml.AddReference(documentReference);

            var signingTime = doc.CreateElement("SigningTime", SignedXml.XmlDsigNamespaceUrl);
            signingTime.InnerText = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
            signedXml.AddProperty(signingTime);

            // Exclusive canonicalization keeps the properties' digest free of the namespaces that
            // the document's root declares around them once the signature is appended.
            var propertiesReference = new Reference("#" + SignedPropertiesId) { DigestMethod = SignedXml.XmlDsigSHA256Url };
            propertiesReference.AddTransform(new XmlDsigExcC14NTransform());
            signedXml.AddReference(propertiesReference);

            signedXml.KeyInfo = new KeyInfo();
            signedXml.KeyInfo.AddClause(new KeyInfoX509Data(cert));

            signedXml.ComputeSignature();
            doc.DocumentElement.AppendChild(doc.ImportNode(signedXml.GetXml(), true));
            return doc.OuterXml;
        }

        /// <summary>
        /// Checks the document's signature against the certificate in its KeyInfo; false when the
        /// document carries no signature or has changed since signing.
        /// </summary>
        public static bool VerifyXmlString(string xml)
        {
            var doc = new XmlDocument() { PreserveWhitespace = true };
            doc.LoadXml(xml);

            var signatures = doc.GetElementsByTagName(SignatureId, SignedXml.XmlDsigNamespaceUrl);
            if (signatures.Count == 0)
            {
                return false;
            }

            var signedXml = new SignedXml(doc);
            signedXml.LoadXml((XmlElement)signatures[0]);

            foreach (KeyInfoClause clause in signedXml.KeyInfo)
            {
                if (clause is KeyInfoX509Data x509Data && x509Data.Certificates?.Count > 0)
                {
                    return signedXml.CheckSignature((X509Certificate2)x509Data.Certificates[0], true);
                }
            }

            return false;
        }
    }
}
