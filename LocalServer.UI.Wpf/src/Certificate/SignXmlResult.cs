/*
 * Carries XML contents together with an X509 certificate as one result.
 */
using System.Security.Cryptography.X509Certificates;

namespace LocalServer.UI.Wpf.Certificate;
public class SignXmlResult
{
	public string Contents { get; set; }
	public X509Certificate2 Certificate { get; set; }
}
