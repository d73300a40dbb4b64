/*
 * Sale result returning an authorization code of at most six characters.
 */
using System.ComponentModel.DataAnnotations;

namespace LocalServer.Models.POS
{
    public class SaleResult : Result
    {
        [MaxLength(6)]
        public string AuthorizationCode { get; set; }
    }
}
