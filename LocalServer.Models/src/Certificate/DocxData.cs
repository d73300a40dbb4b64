/*
 * DOCX request holding a certificate thumbprint, DocxSigningOptions and the document contents.
 */
using LocalServer.Models.Docx;


namespace LocalServer.Models.Certificate
{
    public class DocxData
    {
        public string Thumbprint { get; set; }

        public DocxSigningOptions Options { get; set; }

        public string Contents { get; set; }
    }
}
