/*
 * DOCX result carrying contents and a thumbprint alongside Result's error fields.
 */
namespace LocalServer.Models.Certificate
{
    public class DocxResult : Result
    {
        public string Contents { get; set; }

        public string Thumbprint { get; set; }
    }
}
