/*
 * PDF settings enums with implicit numbering from 0, so unset fields default to First, Bottom and
 * Rectangle.
 */
namespace LocalServer.Models.Pdf
{
    public enum PagePositionEnum
    {
        First,
        Last
    }

    public enum PageCoordinateSystemEnum
    {
        Bottom,
        Top
    }

    public enum SignatureLocationEnum
    {
        Rectangle,
        Annotation
    }
}
