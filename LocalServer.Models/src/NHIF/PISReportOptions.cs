/*
 * PIS report request naming a file by FileId with LZ number and user id.
 */
namespace LocalServer.Models.NHIF
{
    public class PISReportOptions
    {
        public string FileId { get; set; }
        public string LZNumber { get; set; }
        public string UserId { get; set; }
    }
}
