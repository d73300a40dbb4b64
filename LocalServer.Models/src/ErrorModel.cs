/*
 * Error payload pairing a numeric status code with a message.
 */
namespace LocalServer.Models
{
    public class ErrorModel
    {
        public int StatusCode { get; set; }
        public string ErrorMessage { get; set; }
    }
}
