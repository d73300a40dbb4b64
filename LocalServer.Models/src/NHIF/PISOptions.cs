/*
 * PIS request: contents plus nullable purpose, LZ number and user id.
 */
namespace LocalServer.Models.NHIF
{
    public class PISOptions
    {
        public string Contents { get; set; }
        public string? Purpose { get; set; }
        public string? LZNumber { get; set; }
        public string? UserId { get; set; }
    }
}
