/*
 * Describes a scanner by name, manufacturer and description.
 */
namespace LocalServer.Models.Scanner
{
    public class ScannerInfo
    {
        public string Name { get; set; }
        public string Manufacturer { get; set; }
        public string Description { get; set; }
    }
}
