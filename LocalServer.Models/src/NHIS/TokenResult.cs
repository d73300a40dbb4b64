namespace LocalServer.Models.NHIS
{
    /// <summary>
    /// NHIS Token Result
    /// </summary>
    public class TokenResult : Result
    {
        /// <summary>
        /// Token for next stages of work
        /// </summary>
        public string Token { get; set; }
    }
}
