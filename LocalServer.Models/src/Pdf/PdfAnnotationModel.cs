/*
 * PDF annotation placement: page number, corner coordinates Llx, Lly, Urx, Ury, and a name.
 */
namespace LocalServer.Models.Pdf
{
    public class PdfAnnotationModel
    {
        public int Page { get; set; }
        public float Llx { get; set; }
        public float Lly { get; set; }
        public float Urx { get; set; }
        public float Ury { get; set; }
        public string PdfName { get; set; }
    }
}
