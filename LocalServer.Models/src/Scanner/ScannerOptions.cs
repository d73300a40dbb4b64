/*
 * Scanner request holding only an Output string.
 */
namespace LocalServer.Models.Scanner
{
    public class ScannerOptions
    {
        public string Output { get; set; }
    }
}
