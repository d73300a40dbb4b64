/*
 * Request model holding a JSON string plus egn, eik and thumbprint strings.
 */
namespace LocalServer.Models.Certificate
{
    public class JsonData
    {
        public string egn { get; set; }
        public string eik { get; set; }
        public string thumbprint { get; set; }
        public string json { get; set; }
    }
}
