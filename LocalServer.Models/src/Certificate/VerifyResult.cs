/*
 * Verification result whose IsValid flag sits alongside Result's error fields.
 */
namespace LocalServer.Models.Certificate
{
    public class VerifyResult : Result
    {
        public bool IsValid { get; set; }
    }
}
