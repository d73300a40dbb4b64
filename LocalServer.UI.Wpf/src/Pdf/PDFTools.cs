/*
 * Builds PDFs from bitmaps and signs PDFs with an X509 certificate, with an optional visible
 * signature box. SignInternal lets iTextSharp sign directly with a BouncyCastle copy of the
 * private key. SignDocument reserves space in the output, signs the covered byte ranges with a
 * detached CMS signature from SignMsg and writes the result back. For visible signatures,
 * SetSignatureAppearance tries bookmark-anchored placement and falls back to coordinate placement,
 * and both avoid existing widget annotations through RectanglesOverlap. The helpers read
 * bookmarks, annotations and signature field names from the PdfReader; every method is static and
 * no state is shared.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using LocalServer.Models.Pdf;
using LocalServer.UI.Wpf.Certificate;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;

namespace LocalServer.UI.Wpf.Pdf
{
    public class PDFTools
    {
        /// <summary>
        /// Name format for fields placed at a bookmark: text "Director" yields "bookmark|Director".
        /// AnnotationSignatureSetter looks for existing fields with this name to skip bookmarks
        /// already signed, so both uses must stay in step.
        /// </summary>
        private const string BookmarkSignatureFieldNameTemplate = "bookmark|{0}";
        /// <summary>
        /// Encodes the image as PNG in memory, so CreatePDF hands every bitmap to iTextSharp
        /// through one lossless format.
        /// </summary>
        public static byte[] ImageToByteArray(System.Drawing.Image img)
        {
            using (var stream = new MemoryStream())
            {
                img.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Produces one A4 page per bitmap, in list order, each image scaled to the page with no
        /// margins, and returns the whole PDF as bytes.
        /// </summary>
        public static byte[] CreatePDF(List<System.Drawing.Bitmap> images)
        {
            Document doc = new Document(PageSize.A4, 0, 0, 0, 0);

            using (var outputMemoryStream = new MemoryStream())
            {
                // Binding the writer before Open makes every later Add go to outputMemoryStream.
                PdfWriter pdfWriter = PdfWriter.GetInstance(doc, outputMemoryStream);
                doc.Open();
                doc.AddTitle("");
                doc.AddAuthor("");

                foreach (var image in images)
                {
                    // Margins are reset before each NewPage so every page starts with zero
                    // margins, like the first.
                    doc.SetMargins(0, 0, 0, 0);
                    doc.NewPage();

                    using (var imageMemoryStream = new MemoryStream(ImageToByteArray(image)))
                    {
                        iTextSharp.text.Image pdfImage = iTextSharp.text.Image.GetInstance(imageMemoryStream);
                        // 595 by 842 points is the A4 page size, so the image is resized to the
                        // largest size that fits the page while keeping its aspect ratio.
                        pdfImage.ScaleToFit(595, 842);

                        doc.Add(pdfImage);
                    }
                }
                // Close finishes the PDF structure; ToArray must come after it, or the returned
                // bytes would be incomplete.
                doc.Close();

                return outputMemoryStream.ToArray();
            }
        }


        /// <summary>
        /// Signs in one step, with iTextSharp computing the signature from the certificate's
        /// private key. When cert is null, CertificateTools.SelectCertificate supplies one. The
        /// signature is appended as an incremental update, so existing content and signatures are
        /// kept.
        /// </summary>
        public static byte[] SignInternal(byte[] pdf, PdfSigningOptions options, X509Certificate2 cert = null)
        {

            X509Certificate2 selectedCertificate = cert;
            if (cert == null)
                selectedCertificate = CertificateTools.SelectCertificate();


            using (MemoryStream signedMemoryStream = new MemoryStream())
            {
                // The private key is converted to a BouncyCastle key pair, so the certificate must
                // carry a usable private key. The chain passed on holds only the signing
                // certificate.
                var pk = DotNetUtilities.GetKeyPair(selectedCertificate.PrivateKey).Private;
                var chain = DotNetUtilities.FromX509Certificate(selectedCertificate);


                PdfReader reader = new PdfReader(pdf);


                // '\0' keeps the source PDF version, null means no temporary file, and true
                // appends the signature as an incremental update instead of rewriting the file.
                PdfStamper st = PdfStamper.CreateSignature(reader, signedMemoryStream, '\0', null, true);
                PdfSignatureAppearance sap = st.SignatureAppearance;
                sap.SetCrypto(pk, new[] { chain }, null, PdfSignatureAppearance.WincerSigned);
                sap.Reason = options.Reason;
                sap.Location = options.Location;
                sap.Contact = options.Contact;
                // Local machine time becomes the signing time.
                sap.SignDate = DateTime.Now;

                var pageSize = reader.GetPageSizeWithRotation(reader.NumberOfPages);
                // Default box at the bottom left. For a last page 595 wide, width/3 is 198.3 and
                // width/5 is 119, giving corners (10,10) and (198.3,119). Min caps the right edge
                // at 250 on wide pages, and Max keeps the top at 110 or more on narrow ones.
                var rectangle = new iTextSharp.text.Rectangle(10, 10, Math.Min(pageSize.Width / 3, 250), Math.Max(pageSize.Width / 5, 110));

                if (options.Rectangle != null)
                {
                    // Rectangle is read as "llx,lly,urx,ury" and must hold integers, because
                    // Convert.ToInt32 throws FormatException on "10.5" or text. With any count
                    // other than four parts, the default box stays.
                    var pars = options.Rectangle.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    if (pars != null && pars.Length == 4)
                        rectangle = new iTextSharp.text.Rectangle(Convert.ToInt32(pars[0]), Convert.ToInt32(pars[1]), Convert.ToInt32(pars[2]), Convert.ToInt32(pars[3]));
                }

                // Only First selects page 1; every other PagePosition value signs on the last
                // page.
                var position = options.PagePosition == PagePositionEnum.First ? 1 : reader.NumberOfPages;

                for (int page = 1; page <= reader.NumberOfPages; page++)
                {
                    PdfArray annotArray = reader.GetPageN(page).GetAsArray(PdfName.Annots);

                    // Without an explicit rectangle, annotations on the target page set the box.
                    // Each annotation's Rect is applied in turn, so the last one in the page's
                    // Annots array decides the position.
                    if (annotArray != null && options.Rectangle == null && page == position)
                    {
                        foreach (var a in annotArray.ArrayList)
                        {
                            // Get the annot as a dictionary
                            PdfDictionary annot = (PdfDictionary)PdfReader.GetPdfObject(a);
                            var rects = ((PdfArray)annot.Get(PdfName.Rect)).ArrayList;

                            rectangle = new iTextSharp.text.Rectangle((rects[0] as PdfNumber).FloatValue, (rects[1] as PdfNumber).FloatValue, (rects[2] as PdfNumber).FloatValue, (rects[3] as PdfNumber).FloatValue);

                        }
                    }
                }

                // When the signature is invisible, the box and page are computed but not used, and
                // no widget is placed on any page.
                if (options.IsVisible)
                    sap.SetVisibleSignature(rectangle, position, null);


                st.Close();

                return signedMemoryStream.ToArray();
            }
        }

        /// <summary>
        /// Signs the specified PDF document.
        /// </summary>
        /// <param name="pdfData">The PDF data.</param>
        /// <param name="options">The options.</param>
        /// <param name="cert">The cert.</param>
        /// <returns></returns>
        public static byte[] SignDocument(byte[] pdfData, PdfSigningOptions options, X509Certificate2 cert)
        {
            // Signs in two passes so that the CMS signature comes from SignMsg rather than
            // iTextSharp. First the appearance and dictionary are built and PreClose reserves the
            // Contents gap. Then the covered bytes are read from RangeStream and signed, and Close
            // writes the padded signature into the gap. The order is fixed: RangeStream exists
            // only after PreClose, and Close needs the finished signature.
            using (MemoryStream memoryStream = new MemoryStream())
            {
                var reader = new PdfReader(pdfData);

                PdfStamper stamper = PdfStamper.CreateSignature(reader, memoryStream, '\0', null, true);


                // Reason, location, contact, date and, when visible, the box and image are set
                // here, before PreClose fixes the layout.
                PdfSignatureAppearance sap = CreateSignatureAppearance(stamper, options);

                X509CertificateParser certParser = new X509CertificateParser();
                var chain = new[] { certParser.ReadCertificate(cert.RawData) };

                // A null private key means iTextSharp does not sign itself; the external signature
                // built below is written in its place.
                sap.SetCrypto(null, chain, null, PdfSignatureAppearance.WincerSigned);

                // Declares Adobe.PPKMS with adbe.pkcs7.detached, which matches the detached CMS
                // that SignMsg returns. The certificate subject is recorded as the signer name.
                PdfSignature dic = new PdfSignature(PdfName.AdobePpkms, PdfName.AdbePkcs7Detached);
                dic.Date = new PdfDate(sap.SignDate);
                dic.Name = cert.Subject;
                dic.Reason = sap.Reason;
                dic.Location = sap.Location;
                dic.Contact = sap.Contact;
                sap.CryptoDictionary = dic;

                int contentEstimated = 8192;

                var exc = new System.util.NullValueDictionary<PdfName, int>();
                // The reserved gap is counted in hex characters. The 8194 padded bytes become
                // 16388 hex digits, and the two angle brackets of a hex string make 16390, which
                // equals 8192 * 2 + 6.
                exc[PdfName.Contents] = contentEstimated * 2 + 6;

                sap.PreClose(exc);

                MemoryStream range = new MemoryStream();
                // RangeStream yields every output byte except the reserved Contents gap. It is
                // copied in 8192-byte chunks until Read returns 0.
                Stream s = sap.RangeStream;
                byte[] buff = new byte[8192];
                int read;

                while ((read = s.Read(buff, 0, 8192)) > 0)
                {
                    range.Write(buff, 0, read);
                }

                var encPkcs = SignMsg(range.ToArray(), cert, true);

                // The signature is padded with zero bytes to the reserved length, so the hex
                // string fills the gap exactly. An encoded signature longer than 8194 bytes makes
                // Array.Copy throw ArgumentException.
                byte[] paddedSig = new byte[contentEstimated + 2];

                Array.Copy(encPkcs, 0, paddedSig, 0, encPkcs.Length);

                PdfDictionary dic2 = new PdfDictionary();
                dic2.Put(PdfName.Contents, new PdfString(paddedSig).SetHexWriting(true));

                // Close writes the signature into the gap and completes the output; the reader is
                // closed only after that.
                sap.Close(dic2);

                reader.Close();

                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Creates the signature appearance.
        /// </summary>
        /// <param name="stamper">The stamper.</param>
        /// <param name="options">The options.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">stamper</exception>
        private static PdfSignatureAppearance CreateSignatureAppearance(PdfStamper stamper, PdfSigningOptions options)
        {
            // A null options value is not checked here and throws NullReferenceException on the
            // first property read.
            if (stamper == null)
            {
                throw new ArgumentNullException(nameof(stamper));
            }
            PdfSignatureAppearance sap = stamper.SignatureAppearance;

            sap.Reason = options.Reason;
            // A missing location falls back to the machine name, whereas SignInternal copies the
            // location as given.
            sap.Location = options.Location ?? System.Environment.MachineName;
            sap.Contact = options.Contact;
            sap.SignDate = DateTime.Now;

            // An invisible signature needs only the text fields, so placement and image are
            // skipped.
            if (!options.IsVisible)
            {
                return sap;
            }

            SetSignatureAppearance(options, stamper.Reader, sap);

            return sap;
        }

        /// <summary>
        /// Sets the signature appearance.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <param name="reader">The reader.</param>
        /// <param name="sap">The sap.</param>
        private static void SetSignatureAppearance(PdfSigningOptions options, PdfReader reader, PdfSignatureAppearance sap)
        {
            sap.Acro6Layers = true;
            sap.Layer2Font = new Font(Font.TIMES_ROMAN, 6);

            // Null counts as empty and case is ignored, so "Annotation" selects bookmark placement
            // and any other value selects coordinate placement.
            string visualizationType = (options.VisualizatonType ?? "").ToLower();

            bool signatureSet;

            if (visualizationType == "annotation")
            {
                signatureSet = AnnotationSignatureSetter(options, reader, sap);
            }
            else
            {
                signatureSet = RectangleSignatureSetter(options, reader, sap);
            }

            // Only the annotation path has a fallback. RectangleSignatureSetter returns true
            // whenever its arguments are non-null, so after the fallback a box is always placed.
            if (!signatureSet)
            {
                if (visualizationType == "annotation")
                {
                    signatureSet = RectangleSignatureSetter(options, reader, sap);
                }
            }

            // The image is added only once a box exists, since a graphic needs a visible rectangle
            // to be drawn in.
            if (signatureSet)
            {
                SetSignatureImage(options, sap);
            }
        }

        /// <summary>
        /// Sets the signature appearance according to annotations in the document.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <param name="reader">The reader.</param>
        /// <param name="sap">The sap.</param>
        /// <returns>Returns true if signature visualization was successfully set.</returns>
        private static bool AnnotationSignatureSetter(PdfSigningOptions options, PdfReader reader, PdfSignatureAppearance sap)
        {
            // Places the box next to a bookmark that has no signature field yet. A false result,
            // including for null arguments, makes SetSignatureAppearance fall back to coordinates.
            if (options == null || reader == null || sap == null)
            {
                return false;
            }

            PdfBookmark bookmarks = ReadBookmarks(reader);

            // With no outline, or no titles in the deserialized model, there is nothing to anchor
            // to.
            if (bookmarks?.Title?.Title == null)
            {
                return false;
            }

            List<string> signatureFields = GetSignatureFields(reader) ?? new List<string>();

            List<PdfBookmarkTitle> searchedBookmarks = new List<PdfBookmarkTitle>();
            foreach (var bookmark in bookmarks.Title.Title)
            {
                // A bookmark counts as already signed when a field named "bookmark|<text>" exists,
                // compared ignoring case; a null text maps to "bookmark|".
                string searchedSignatureField = string.Format(BookmarkSignatureFieldNameTemplate, bookmark.Text ?? "");
                var fieldExists = signatureFields.Any(x => x.Equals(searchedSignatureField, StringComparison.OrdinalIgnoreCase));
                if (!fieldExists)
                {
                    searchedBookmarks.Add(bookmark);
                }
            }

            if (!searchedBookmarks.Any())
            {
                return false;
            }

            var annotations = GetAnnotations(reader);

            var wasSet = false;
            // When BookmarkName is given, only unsigned bookmarks with that text, ignoring case,
            // are tried first. If none of them yields a box, or no name is given, all unsigned
            // bookmarks are tried.
            if (!string.IsNullOrWhiteSpace(options.BookmarkName))
            {
                var specifiedBookmarks = searchedBookmarks.Where(x => (x.Text ?? "").Equals(options.BookmarkName, StringComparison.OrdinalIgnoreCase)).ToList();
                wasSet = SetBookmarksSignature(sap, specifiedBookmarks, annotations);
            }

            if (!wasSet)
            {
                return SetBookmarksSignature(sap, searchedBookmarks, annotations);
            }

            return wasSet;
        }

        /// <summary>
        /// Sets the signature appearance according to the visualization options.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <param name="reader">The reader.</param>
        /// <param name="sap">The sap.</param>
        /// <returns>Returns true if signature visualization was successfully set.</returns>
        private static bool RectangleSignatureSetter(PdfSigningOptions options, PdfReader reader, PdfSignatureAppearance sap)
        {
            // Places the box on the first or last page from the option coordinates, then moves it
            // across a grid until it overlaps no widget annotation.
            if (options == null || reader == null || sap == null)
            {
                return false;
            }

            // First gives page 1; Last and every other value give the last page.
            int position = options.PagePosition == PagePositionEnum.First ? 1 :
                options.PagePosition == PagePositionEnum.Last ? reader.NumberOfPages : reader.NumberOfPages;

            var pageSize = reader.GetPageSize(position);

            // Each of the four parts falls back on its own when it does not parse. For example,
            // "x,20,300,y" gives Llx = MinX, Lly 20, Urx 300 and Ury = 20 + YStep. Any other part
            // count starts at (MinX, MinY) with a box XStep by YStep.
            string[] rectangleCoordinates = (options.Rectangle ?? "").Split(new[] { ",", }, StringSplitOptions.RemoveEmptyEntries);

            PdfAnnotationModel targetAnnotation = new PdfAnnotationModel() { Page = position };

            if (rectangleCoordinates.Length == 4)
            {
                if (float.TryParse(rectangleCoordinates[0], out float llx))
                {
                    targetAnnotation.Llx = llx;
                }
                else
                {
                    targetAnnotation.Llx = options.MinX;
                }

                if (float.TryParse(rectangleCoordinates[1], out float lly))
                {
                    targetAnnotation.Lly = lly;
                }
                else
                {
                    targetAnnotation.Lly = options.MinY;
                }

                if (float.TryParse(rectangleCoordinates[2], out float urx))
                {
                    targetAnnotation.Urx = urx;
                }
                else
                {
                    targetAnnotation.Urx = targetAnnotation.Llx + options.XStep;
                }

                if (float.TryParse(rectangleCoordinates[3], out float ury))
                {
                    targetAnnotation.Ury = ury;
                }
                else
                {
                    targetAnnotation.Ury = targetAnnotation.Lly + options.YStep;
                }
            }
            else
            {
                targetAnnotation.Llx = options.MinX;
                targetAnnotation.Lly = options.MinY;
                targetAnnotation.Urx = targetAnnotation.Llx + options.XStep;
                targetAnnotation.Ury = targetAnnotation.Lly + options.YStep;
            }

            // With Top, y values are measured from the page top: on a page 842 high, Lly 100 and
            // Ury 150 become 742 and 692.
            if (options.PageCoordinateSystem == PageCoordinateSystemEnum.Top)
            {
                targetAnnotation.Lly = (pageSize.Height - targetAnnotation.Lly);
                targetAnnotation.Ury = (pageSize.Height - targetAnnotation.Ury);
            }

            // Widgets from every page are compared, because GetAnnotations does not filter by
            // page.
            var widgetAnnotations = GetAnnotations(reader).Where(x => x.PdfName.Equals(PdfName.Widget.ToString(), StringComparison.OrdinalIgnoreCase)).ToList();

            // Each pass moves the box one grid step; the loop ends at the first position that
            // overlaps no widget.
            while (RectanglesOverlap(widgetAnnotations, targetAnnotation))
            {
                SetAnnotationCoords(options, targetAnnotation);
            }

            Rectangle r = new Rectangle(targetAnnotation.Llx, targetAnnotation.Lly, targetAnnotation.Urx, targetAnnotation.Ury);

            sap.SetVisibleSignature(r, position, null);

            return true;
        }

        /// <summary>
        /// Moves the box right by XStep plus a 5-point gap. Past MaxX it wraps back to MinX, and
        /// Lly grows by YStep plus 5. With MinX 10, XStep 100 and MaxX 400, Llx goes 10, 115, 220;
        /// then 325 gives Urx 425, which is past 400, so the box wraps to Llx 10 and Urx 110.
        /// </summary>
        private static void SetAnnotationCoords(PdfSigningOptions options, PdfAnnotationModel targetAnnotation)
        {
            if (options == null || targetAnnotation == null)
            {
                return;
            }

            int offset = 5;

            targetAnnotation.Llx += options.XStep + offset;
            targetAnnotation.Urx += options.XStep + offset;

            if ((targetAnnotation.Llx > options.MaxX) || (targetAnnotation.Urx > options.MaxX))
            {
                targetAnnotation.Llx = options.MinX;
                targetAnnotation.Lly += options.YStep + offset;
                targetAnnotation.Urx = targetAnnotation.Llx + options.XStep;
                targetAnnotation.Ury = targetAnnotation.Lly + options.YStep;
            }
        }

        /// <summary>
        /// Sets the given PdfSignatureAppearance according to found bookmarks and annotations.
        /// </summary>
        /// <param name="sap">The sap.</param>
        /// <param name="bookmarks">The bookmarks.</param>
        /// <param name="annotations">The annotations.</param>
        /// <returns>Returns true if the visualization was appropriately set.</returns>
        private static bool SetBookmarksSignature(PdfSignatureAppearance sap, List<PdfBookmarkTitle> bookmarks, List<PdfAnnotationModel> annotations)
        {
            // Each bookmark is matched to a link annotation on its page whose left edge equals the
            // bookmark's Llx. The box is as wide as that link, 40 points high, and starts 10
            // points above the bookmark's Lly. For example, bookmark Llx 50 and Lly 700 with link
            // Urx 250 give (50,710)-(250,750).
            if (bookmarks == null || annotations == null)
            {
                return false;
            }

            var linkAnnotations = annotations.Where(x => x.PdfName.Equals(PdfName.Link.ToString(), StringComparison.OrdinalIgnoreCase)).ToList();
            var widgetAnnotations = annotations.Where(x => x.PdfName.Equals(PdfName.Widget.ToString(), StringComparison.OrdinalIgnoreCase)).ToList();

            // Without link annotations, no bookmark can be matched.
            if (!linkAnnotations.Any())
            {
                return false;
            }
            var returnedValue = false;
            foreach (var bookmark in bookmarks)
            {
                // The float comparison is exact, so the Llx from the outline XML must equal the
                // link's Rect value.
                var annot = linkAnnotations.FirstOrDefault(x => x.Llx == bookmark.Llx && x.Page == bookmark.PageNumber);
                if (annot == null)
                {
                    continue;
                }

                float horizontalLength = annot.Urx - bookmark.Llx;

                float additionalPadding = 10;
                float llx = bookmark.Llx;
                float lly = bookmark.Lly + additionalPadding;
                float urx = bookmark.Llx + horizontalLength;
                float ury = bookmark.Lly + additionalPadding + 40;

                Rectangle r = new Rectangle(llx, lly, urx, ury);

                // Skip if specified signature place collides with any existing widget annotation
                if (RectanglesOverlap(widgetAnnotations, new PdfAnnotationModel { Llx = llx, Lly = lly, Urx = urx, Ury = ury }))
                {
                    continue;
                }

                // Every bookmark that does not collide gets a SetVisibleSignature call under its
                // own field name; the result is true if any bookmark did.
                sap.SetVisibleSignature(r, annot.Page, string.Format(BookmarkSignatureFieldNameTemplate, bookmark.Text));
                returnedValue = true;
            }
            return returnedValue;
        }

        /// <summary>
        /// Sets the signature image.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <param name="sap">The sap.</param>
        /// <exception cref="System.ArgumentNullException">sap</exception>
        private static void SetSignatureImage(PdfSigningOptions options, PdfSignatureAppearance sap)
        {
            if (sap == null)
            {
                throw new ArgumentNullException(nameof(sap));
            }

            // Any failure while loading the image, such as invalid base64 or a failed download,
            // leaves the appearance without a graphic, and signing continues.
            try
            {
                var signatureImage = GetSignatureImage(options);

                if (signatureImage != null)
                {
                    // The graphic is resized to fit a 40 by 40 point box, keeping its aspect
                    // ratio, and is drawn together with the description text.
                    signatureImage.ScaleToFit(40, 40);
                    sap.SignatureGraphic = signatureImage;
                    sap.Render = PdfSignatureAppearance.SignatureRender.GraphicAndDescription;
                }
            }
            catch (Exception ex)
            {
                // Silently ignore image setting error
            }
        }

        /// <summary>
        /// Gets or creates an image of signature.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <returns>Created signature image if was created - otherwise null.</returns>
        private static Image GetSignatureImage(PdfSigningOptions options)
        {
            // Sources are tried in order: raw bytes, base64 text, then an absolute http or https
            // URL downloaded with WebClient. A URL with any other scheme, or no source at all,
            // gives null.
            Image image = null;

            if (options.SignatureImage != null && options.SignatureImage.Length > 0)
            {
                image = Image.GetInstance(options.SignatureImage);
            }
            else if (!string.IsNullOrWhiteSpace(options.SignatureImageBase64))
            {
                image = Image.GetInstance(Convert.FromBase64String(options.SignatureImageBase64));
            }
            else if (!string.IsNullOrWhiteSpace(options.SignatureImageUrl)
                && Uri.TryCreate(options.SignatureImageUrl, UriKind.Absolute, out Uri signatureImageUri)
                && (signatureImageUri.Scheme == Uri.UriSchemeHttp || signatureImageUri.Scheme == Uri.UriSchemeHttps))
            {
                using (WebClient webClient = new WebClient())
                {
                    image = Image.GetInstance(new MemoryStream(webClient.DownloadData(signatureImageUri)));
                }
            }

            return image;
        }

        /// <summary>
        /// Generates the signed digest belonging to given certificate.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        /// <param name="cert">The cert.</param>
        /// <param name="detached">if set to <c>true</c> [detached].</param>
        /// <returns></returns>
        private static byte[] SignMsg(byte[] msg, X509Certificate2 cert, bool detached)
        {
            // Builds CMS SignedData over msg. With detached true the content itself is left out
            // and only the signature is encoded, which is what a PDF byte-range signature needs.
            // ExcludeRoot embeds the certificate chain without its root. Passing false for silent
            // lets Windows show a prompt, such as a PIN request, when the key requires one.
            ContentInfo contentInfo = new ContentInfo(msg);
            SignedCms signedCms = new SignedCms(contentInfo, detached);
            CmsSigner cmsSigner = new CmsSigner(cert);
            cmsSigner.IncludeOption = X509IncludeOption.ExcludeRoot;
            cmsSigner.DigestAlgorithm = new Oid("2.16.840.1.101.3.4.2.1");

            signedCms.ComputeSignature(cmsSigner, false);
            return signedCms.Encode();
        }

        /// <summary>
        /// Reads the bookmarks.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns></returns>
        private static PdfBookmark ReadBookmarks(PdfReader reader)
        {
            // SimpleBookmark returns null for a PDF without an outline. Otherwise the outline is
            // written as ISO8859-1 XML and read back into the PdfBookmark model; the Seek rewinds
            // the stream, because writing leaves the position at the end.
            var list = SimpleBookmark.GetBookmark(reader);

            if (list == null)
            {
                return null;
            }

            using (MemoryStream ms = new MemoryStream())
            {
                XmlSerializer serializer = new XmlSerializer(typeof(PdfBookmark));

                SimpleBookmark.ExportToXml(list, ms, "ISO8859-1", true);

                ms.Seek(0, SeekOrigin.Begin);

                return (PdfBookmark)serializer.Deserialize(ms);
            }

        }

        /// <summary>
        /// Reads the bookmarks.
        /// </summary>
        /// <param name="pdfData">The PDF data.</param>
        /// <returns></returns>
        private static PdfBookmark ReadBookmarks(byte[] pdfData)
        {
            // Builds a new PdfReader over the bytes for this call.
            return ReadBookmarks(new PdfReader(pdfData));
        }

        /// <summary>
        /// Collects every annotation on every page as its page, subtype name and Rect corners. The
        /// key loop adds one entry per annotation, at the moment its Subtype key is met.
        /// Annotations whose Rect has fewer than four entries are skipped. The subtype string comes
        /// from PdfName.ToString, the same form the callers compare against.
        /// </summary>
        private static List<PdfAnnotationModel> GetAnnotations(PdfReader reader)
        {
            List<PdfAnnotationModel> returnedList = new List<PdfAnnotationModel>();

            for (var page = 1; page <= reader.NumberOfPages; ++page)
            {
                PdfArray annotationsArray = reader.GetPageN(page).GetAsArray(PdfName.Annots);

                if (annotationsArray == null)
                {
                    continue;
                }

                foreach (var a in annotationsArray.ArrayList)
                {
                    PdfDictionary annotation = (PdfDictionary)PdfReader.GetPdfObject(a);

                    foreach (PdfName annotationKey in annotation.Keys)
                    {
                        if (!annotationKey.Equals(PdfName.Subtype))
                        {
                            continue;
                        }
                        PdfArray recta = (PdfArray)annotation.Get(PdfName.Rect);
                        IList<PdfObject> rects = recta.ArrayList;

                        if (rects.Count < 4)
                        {
                            continue;
                        }
                        returnedList.Add(new PdfAnnotationModel
                        {
                            Page = page,
                            PdfName = annotation.Get(annotationKey)?.ToString(),
                            Llx = (rects[0] as PdfNumber).FloatValue,
                            Lly = (rects[1] as PdfNumber).FloatValue,
                            Urx = (rects[2] as PdfNumber).FloatValue,
                            Ury = (rects[3] as PdfNumber).FloatValue
                        });
                    }
                }
            }
            return returnedList;
        }

        private static List<string> GetSignatureFields(PdfReader reader)
        {
            var returnedList = new List<string>();
            if (reader == null)
            {
                return returnedList;
            }
            // Gives the names of the AcroForm's signature fields, which AnnotationSignatureSetter
            // uses to find bookmarks already signed. A null reader yields an empty list.
            var signatureNames = reader.AcroFields.GetSignatureNames();
            if (signatureNames != null)
            {
                for (int i = 0; i < signatureNames.Count; i++)
                {
                    returnedList.Add(signatureNames[i]?.ToString());
                }
            }
            return returnedList;
        }

        private static bool RectanglesOverlap(List<PdfAnnotationModel> widgetAnnotations, PdfAnnotationModel targetAnnotation)
        {
            // An empty or null widget list means no collision; otherwise the result is true as
            // soon as one widget overlaps.
            if (targetAnnotation == null || widgetAnnotations == null || !widgetAnnotations.Any())
            {
                return false;
            }

            foreach (var widget in widgetAnnotations)
            {
                if (RectanglesOverlap(targetAnnotation, widget))
                {
                    return true;
                }
            }

            return false;

        }
        private static bool RectanglesOverlap(PdfAnnotationModel r1, PdfAnnotationModel r2)
        {
            if (r1 == null || r2 == null)
            {
                return false;
            }

            // The test works on values truncated toward zero, and touching edges count as
            // overlapping. For example, r1.Urx 100.7 and r2.Llx 100.2 both become 100, so the
            // boxes overlap. Each rectangle's lower-left values are expected to be no greater than
            // its upper-right ones.
            if ((int)r1.Llx > (int)r2.Urx || (int)r2.Llx > (int)r1.Urx)
            {
                return false;
            }

            if ((int)r1.Lly > (int)r2.Ury || (int)r2.Lly > (int)r1.Ury)
            {
                return false;
            }

            return true;
        }
    }
}
