/*
 * Signature capture request holding Who, Why and What strings.
 */
namespace LocalServer.Models.SignCapture
{
    public class SignCaptureOptions
    {
        public string Who { get; set; }
        public string Why { get; set; }
        public string What { get; set; }
    }
}
