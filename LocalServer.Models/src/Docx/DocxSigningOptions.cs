/*
 * DOCX signing options: signer name, title and email. PagePosition is read from JSON through
 * StringNullableEnumConverter and defaults to First, whereas PdfSigningOptions defaults to Last.
 */
using LocalServer.Models.Converters;
using LocalServer.Models.Pdf;
using System.Text.Json.Serialization;
namespace LocalServer.Models.Docx
{
    public class DocxSigningOptions
    {
        public string Name { get; set; }

        public string Title { get; set; }

        public string Email { get; set; }

        /// <summary>
        /// `PagePosition` for `Annotation` of signature
        /// </summary>
        [JsonConverter(typeof(StringNullableEnumConverter<PagePositionEnum?>))]
        public PagePositionEnum? PagePosition { get; set; } = PagePositionEnum.First;
    }
}
