/*
 * PDF request holding a thumbprint, egn and eik strings, PdfSigningOptions and the document
 * contents.
 */
using LocalServer.Models.Pdf;

namespace LocalServer.Models.Certificate
{
    public class PdfData
    {
        public string Thumbprint { get; set; }
        public string egn { get; set; }
        public string eik { get; set; }
        public PdfSigningOptions Options { get; set; }
        public string Contents { get; set; }
    }
}
