/*
 * Signature capture result carrying Contents and Data strings alongside Result's error fields.
 */
namespace LocalServer.Models.SignCapture
{
    public class SignCaptureResult : Result
    {
        public string Contents { get; set; }
        public string Data { get; set; }
    }
}
