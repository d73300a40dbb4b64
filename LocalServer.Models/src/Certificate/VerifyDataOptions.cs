/*
 * Verification request: contents, a signature string and an IsAttached flag.
 */
namespace LocalServer.Models.Certificate
{
    public class VerifyDataOptions
    {
        public string Contents { get; set; }
        public string Signature { get; set; }
        public bool IsAttached { get; set; }
    }
}
