/*
 * ASCII control characters for POS messages; the enums are int-backed, so writing one as a byte
 * needs a cast.
 */
namespace LocalServer.Models.POS
{
    public enum CommChars : int
    {
        STX = 0x02,
        ETX = 0x03,
        EOT = 0x04,
        ACK = 0x06,
        NAK = 0x15
    }

    public enum MessageChars : int
    {
        FS = 0x1C,
        LF = 0x0A,
        FF = 0x0C,
        CR = 0x0D
    }
}
