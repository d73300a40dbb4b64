/*
 * Holds a POS error message; Parse sets only DisplayMessage.
 */
namespace LocalServer.Models.Scanner.POS
{
    public class MessageError
    {
        public string Identifier { get; set; }
        public string Reserved1 { get; set; }
        public string Reserved2 { get; set; }
        public string Reserved3 { get; set; }
        public string DisplayMessage { get; set; }

        public void Parse(byte[] message)
        {

            var encoding = System.Text.Encoding.GetEncoding("iso-8859-5");

            // Decodes ISO-8859-5 text, skipping an 8-byte prefix and the last byte, e.g. 20 bytes
            // give 11 characters; fewer than 9 bytes throw.
            DisplayMessage = encoding.GetString(message, 8, message.Length - 9);
        }
    }
}
