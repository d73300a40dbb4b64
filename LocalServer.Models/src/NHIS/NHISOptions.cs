namespace LocalServer.Models.NHIS
{
    /// <summary>
    /// NHIS Options
    /// </summary>
    public class NHISOptions
    {
        /// <summary>
        /// Request body
        /// </summary>
        public string Contents { get; set; }

        /// <summary>
        /// Url to send request
        /// </summary>
        public string URL { get; set; }

        /// <summary>
        /// Token
        /// </summary>
        public string Token { get; set; }
    }
}
