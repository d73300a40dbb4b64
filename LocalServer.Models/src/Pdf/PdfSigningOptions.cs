/*
 * PDF signing options read from JSON. They hold reason, contact and location text, a visibility
 * flag, and a signature rectangle as a comma-separated string. An optional signature image can
 * come as a URL, bytes or base64, alongside layout values. Property initializers supply the
 * defaults when the JSON omits a field.
 */
using LocalServer.Models.Converters;
using System.Text.Json.Serialization;

namespace LocalServer.Models.Pdf
{
    public class PdfSigningOptions
    {

        public string Reason { get; set; }

        public string Contact { get; set; }

        public string Location { get; set; }

        public bool IsVisible { get; set; }

        public string Rectangle { get; set; } = "50,50,200,100";

        public string SignatureImageUrl { get; set; }

        /// <summary>
        /// image
        /// </summary>
        public byte[] SignatureImage { get; set; }

        /// <summary>
        /// image base64
        /// </summary>
        public string SignatureImageBase64 { get; set; }

        public string BookmarkName { get; set; }

        /// <summary>
        /// Integer layout values with defaults; they are not checked against each other here.
        /// </summary>
        public int MinX { get; set; } = 50;
        public int MaxX { get; set; } = 550;
        public int MinY { get; set; } = 50;
        public int XStep { get; set; } = 150;
        public int YStep { get; set; } = 40;

        public string VisualizatonType { get; set; } = "rectangle";

        /// <summary>
        /// StringNullableEnumConverter reads the enum from JSON. The defaults are Last here and
        /// Bottom for the coordinate system, while DocxSigningOptions uses First.
        /// </summary>
        [JsonConverter(typeof(StringNullableEnumConverter<PagePositionEnum?>))]
        public PagePositionEnum? PagePosition { get; set; } = PagePositionEnum.Last;

        [JsonConverter(typeof(StringNullableEnumConverter<PageCoordinateSystemEnum?>))]
        public PageCoordinateSystemEnum? PageCoordinateSystem { get; set; } = PageCoordinateSystemEnum.Bottom;
    }
}
