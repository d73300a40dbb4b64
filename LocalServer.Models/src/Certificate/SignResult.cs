/*
 * Signing result returning a Data string alongside Result's error fields.
 */
namespace LocalServer.Models.Certificate
{
    public class SignResult : Result
    {
        public string Data { get; set; }
    }
}
