/*
 * Sick leave request carrying its contents as a single string.
 */
namespace LocalServer.Models.NSSI
{
    public class SickLeave
    {
        public string Contents { get; set; }
    }
}
