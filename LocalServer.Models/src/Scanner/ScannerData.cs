/*
 * Scanner result returning a list of content strings with Result's error fields.
 */
using System.Collections.Generic;

namespace LocalServer.Models.Scanner
{
    public class ScannerData : Result
    {
        public List<string> Contents { get; set; }
    }
}
