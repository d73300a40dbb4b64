using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace LocalServer.UI.Wpf.Certificate
{
	[GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[SerializableAttribute()]
	[XmlTypeAttribute(Namespace = "http://www.w3.org/2000/09/xmldsig#")]
	[XmlRootAttribute("Signature", Namespace = "http://www.w3.org/2000/09/xmldsig#", IsNullable = false)]
	public partial class SignatureType
	{
	}
}
