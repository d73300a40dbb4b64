/*
 * Key-value setting whose Value is an untyped object.
 */
namespace LocalServer.Models.Server
{
    public class Setting
    {
        public string Key { get; set; }

        public object Value { get; set; }
    }
}
