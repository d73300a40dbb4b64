/*
 * Response wrapper holding a list of MonthlyNotification rows.
 */
using System.Collections.Generic;

namespace LocalServer.Models.NHIF
{
    public class NotificationData
    {
        public List<MonthlyNotification> Notifications { get; set; }
    }
}
