/*
 * XML-serializable bookmark tree. A Bookmark root holds one Title, and each Title holds Page and
 * Action attributes, its text and nested Title children. The Page attribute is split on spaces:
 * PageNumber reads the first token, Llx the third and Lly the fourth, so the second token is not
 * used.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LocalServer.Models.Pdf
{
    [XmlRoot(ElementName = "Bookmark")]
    public class PdfBookmark
    {
        [XmlElement(ElementName = "Title")]
        public PdfBookmarkTitle Title { get; set; }
    }

    [XmlRoot(ElementName = "Title")]
    public class PdfBookmarkTitle
    {
        [XmlAttribute(AttributeName = "Page")]
        public string Page { get; set; }
        [XmlAttribute(AttributeName = "Action")]
        public string Action { get; set; }
        [XmlText()]
        public string Text { get; set; }
        [XmlElement(ElementName = "Title")]
        public List<PdfBookmarkTitle> Title { get; set; }

        /// <summary>
        /// Cache for the split Page text. Once filled it is returned even if Page later changes,
        /// and a blank Page is never cached.
        /// </summary>
        string[] PageStrSplit = null;

        public string[] GetPageStrSplit
        {
            get
            {
                if (PageStrSplit != null)
                {
                    return PageStrSplit;
                }

                if (string.IsNullOrWhiteSpace(Page))
                {
                    return null;
                }

                // Empty entries are dropped, so repeated spaces don't shift token positions.
                PageStrSplit = Page.Split(" ", StringSplitOptions.RemoveEmptyEntries);
                return PageStrSplit;
            }
        }

        /// <summary>
        /// First token as an int; a missing or non-numeric token gives 0. For Page "3 X 72 700",
        /// PageNumber is 3, Llx 72 and Lly 700.
        /// </summary>
        public int PageNumber
        {
            get
            {
                var pageParts = GetPageStrSplit;

                if (pageParts == null || pageParts.Length < 1)
                    return 0;

                if (Int32.TryParse(pageParts[0], out int page))
                {
                    return page;
                }
                else
                {
                    return 0;
                }
            }
        }

        public float Llx
        {
            get
            {
                var pageParts = GetPageStrSplit;

                if (pageParts == null || pageParts.Length < 3)
                    return 0;

                // Parsed with the current culture, so any decimal separator in the text must match
                // it; failure gives 0, as for Lly.
                if (Single.TryParse(pageParts[2], out float llx))
                {
                    return llx;
                }
                else
                {
                    return 0;
                }
            }
        }

        public float Lly
        {
            get
            {
                var pageParts = GetPageStrSplit;

                if (pageParts == null || pageParts.Length < 4)
                    return 0;

                if (Single.TryParse(pageParts[3], out float lly))
                {
                    return lly;
                }
                else
                {
                    return 0;
                }
            }
        }
    }
}
