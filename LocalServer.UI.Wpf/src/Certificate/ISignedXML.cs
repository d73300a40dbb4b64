namespace LocalServer.UI.Wpf.Certificate
{
	/// <summary>
	/// Signed an XML element
	/// </summary>
	public interface ISignedXML
	{
		/// <summary>
		/// Implementers expose their XML signature element through this property.
		/// </summary>
		SignatureType Signature { get; set; }

	}
}
