/*
 * Request body for a certificate operation, holding only a contents string.
 */
namespace LocalServer.Models.Certificate
{
    public class DataOptions
    {
        public string Contents { get; set; }
    }
}
