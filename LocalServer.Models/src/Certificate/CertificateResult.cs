/*
 * Certificate result carrying thumbprint, subject and issuer alongside Result's error fields.
 */
namespace LocalServer.Models.Certificate
{
    public class CertificateResult : Result
    {
        public string Thumbprint { get; set; }
        public string Subject { get; set; }
        public string Issuer { get; set; }
    }
}
