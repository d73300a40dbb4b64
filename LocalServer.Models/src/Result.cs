/*
 * Base for the result models here: an error flag, a message, an optional numeric code and extra
 * information.
 */
using System.ComponentModel.DataAnnotations;

namespace LocalServer.Models
{
    public abstract class Result
    {
        public bool IsError { get; set; }
        public string Message { get; set; }
        public int? MessageCode { get; set; }
        public string AdditionalInformation { get; set; }
    }
}
