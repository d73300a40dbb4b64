/*
 * Produces a compact JWS from a JSON string by signing it with RS256 through the jose-jwt library,
 * using the RSA private key of the given certificate, and SignJsonResult pairs a content string
 * with a certificate.
 */
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;

using Jose;

namespace LocalServer.UI.Wpf.Certificate
{
    public class JsonTool
    {
        public static string Sign(string json, X509Certificate2 cert)
        {
            return JWT.Encode(json, cert.GetRSAPrivateKey(), JwsAlgorithm.RS256);
        }
	}
        public class SignJsonResult
        {
            public string Contents { get; set; }
            public X509Certificate2 Certificate { get; set; }
        }
    
}
