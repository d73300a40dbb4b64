using System;
using System.Security.Cryptography.Xml;
using System.Security.Cryptography.X509Certificates;
using System.Xml;

namespace LocalServer.UI.Wpf.Certificate
{
    /// <summary>
    /// Extends SignedXml to build a QualifyingProperties/SignedProperties block, place it inside an
    /// Object element of the signature, and resolve its Id while the signature is computed. The
    /// three-argument constructor creates the elements and wires the Target back to the signature
    /// Id. AddProperty fills the SignedProperties element, and GetIdElement lets a Reference with
    /// URI "#" + propertiesId find that element in memory, because it is not yet part of the
    /// document. Properties must be added before the signature is computed, so that they are part
    /// of the digest.
    /// </summary>
    public sealed class SignaturePropertiesSignedXml : SignedXml
    {
        XmlDocument doc = null;
        private XmlElement signaturePropertiesRoot;
        private XmlElement qualifyingPropertiesRoot;
        private string signaturePropertiesId;

        /// <summary>
        /// The fields stay null here, so AddProperty and the signed-properties lookup work only
        /// with an instance built by the three-argument constructor.
        /// </summary>
        public SignaturePropertiesSignedXml(XmlDocument doc)
            : base(doc)
        {
        }

        public SignaturePropertiesSignedXml(XmlDocument doc, string signatureId, string propertiesId)
            : base(doc)
        {
            this.signaturePropertiesId = propertiesId;
            this.doc = null;
            this.signaturePropertiesRoot = null;

            if (string.IsNullOrEmpty(signatureId))
            {
                throw new ArgumentException("signatureId cannot be empty", "signatureId");
            }

            if (string.IsNullOrEmpty(propertiesId))
            {
                throw new ArgumentException("propertiesId cannot be empty", "propertiesId");
            }

            this.doc = doc;
            this.Signature.Id = signatureId;
            this.qualifyingPropertiesRoot = doc.CreateElement("QualifyingProperties", SignedXml.XmlDsigNamespaceUrl);
            // The Target attribute points back to the signature element, for example "#sig1" for
            // the signature Id "sig1".
            this.qualifyingPropertiesRoot.SetAttribute("Target", "#" + signatureId);

            this.signaturePropertiesRoot = doc.CreateElement("SignedProperties", SignedXml.XmlDsigNamespaceUrl);
            this.signaturePropertiesRoot.SetAttribute("Id", propertiesId);
            this.qualifyingPropertiesRoot.AppendChild(this.signaturePropertiesRoot);

            // The data object holds the QualifyingProperties element itself as its single node,
            // and its Id is fixed to "idObject".
            var dataObject = new DataObject
            {
                Data = this.qualifyingPropertiesRoot.SelectNodes("."),
                Id = "idObject"
            };

            this.AddObject(dataObject);
        }

        public void AddProperty(XmlElement content)
        {
            if (content == null)
            {
                throw new ArgumentNullException("content");
            }

            // Each call creates its own SignedSignatureProperties wrapper, so two calls produce
            // two sibling wrappers, each holding one element.
            var ssp = doc.CreateElement("SignedSignatureProperties", SignedXml.XmlDsigNamespaceUrl);
            ssp.AppendChild(content);
            this.signaturePropertiesRoot.AppendChild(ssp);
        }

        /// <summary>
        /// Resolve the signed properties and key info ids manually and then fall back to the default
        /// id resolving (document search). Required so they can be referenced in the Reference URI
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public override XmlElement GetIdElement(XmlDocument doc, string id)
        {
            // The comparison ignores case, and it returns the live in-memory element, so the
            // digest covers whatever AddProperty has added by the time the signature is computed.
            if (string.Compare(id, this.signaturePropertiesId, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return this.signaturePropertiesRoot;
            }
            // This lets a Reference point at the KeyInfo Id. If KeyInfo.Id is null, this branch
            // matches nothing, and resolution falls through to the document search.
            if (string.Compare(id, this.KeyInfo.Id, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return this.KeyInfo.GetXml();
            }

            return base.GetIdElement(doc, id);
        }
    }
}
