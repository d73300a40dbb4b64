/*
 * Signature check request: raw signature data and a JSON string of the current object.
 */
namespace LocalServer.Models.SignCapture
{
    public class SignCheckOpitons
    {
        public string SignatureRawData { get; set; }
        public string CurrentObjectJson { get; set; }
    }
}
