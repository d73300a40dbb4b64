/*
 * Notification query: an end date with optional EGN and practice code.
 */
using System;

namespace LocalServer.Models.NHIF
{
    public class NotificationOptions
    {
        public string? EGN { get; set; }
        public DateTime EndDate { get; set; }
        public string? PracticeCode { get; set; }
    }
}
