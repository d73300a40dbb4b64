/*
 * Sick leave result carrying contents alongside Result's error fields.
 */
namespace LocalServer.Models.NSSI
{
    public class SickLeaveResult : Result
    {
        public string Contents { get; set; }
    }
}
