/*
 * Server version information: a version string paired with a URL.
 */
namespace LocalServer.Models.Server
{
    public class VersionInfo
    {
        public string Version { get; set; }
        public string Url { get; set; }
    }
}
