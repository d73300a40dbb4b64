/*
 * Adds a visible signature line to a Word document and then signs the whole package with an X.509
 * certificate; it also checks the signatures on an existing package. Sign works on one
 * MemoryStream in two passes. First the Open XML SDK inserts the signature-line paragraph and an
 * EMF image part, and returns the new setup id. After that document is closed, System.IO.Packaging
 * reopens the same stream and signs every part plus the relationships reachable from the
 * office-document relationship. The setup id is written both as the signature line's Id and as
 * SetupID in the signed office object, which links the two. CreateSignatureMetafile draws the
 * image that AddSignature stores.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Packaging;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Vml;
using DocumentFormat.OpenXml.Wordprocessing;
using LocalServer.Models.Docx;
using LocalServer.Models.Pdf;
using LocalServer.UI.Wpf.Certificate;
using Ovml = DocumentFormat.OpenXml.Vml.Office;
using Path = DocumentFormat.OpenXml.Vml.Path;

namespace LocalServer.UI.Wpf.Docx
{
    /// <summary>
    /// Holds only static members and no instance state, so calls share nothing except the readonly
    /// templates and ids below.
    /// </summary>
    public class DocxTools
    {
        /// <summary>
        /// Package-level relationship type used by SignAllParts to find the main document
        /// relationship, the root from which the signable relationships are collected.
        /// </summary>
        private static readonly string RT_OfficeDocument = @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument";
        /// <summary>
        /// XML-DSig SHA-1 algorithm URI, written into the ManifestHashAlgorithm element of the
        /// office object.
        /// </summary>
        private static readonly string ManifestHashAlgorithm = @"http://www.w3.org/2000/09/xmldsig#sha1";
        /// <summary>
        /// Id given to the DataObject in CreateOfficeObject and referenced as "#idOfficeObject" by
        /// the extra Reference in SignAllParts, so both must carry the same value.
        /// </summary>
        private static readonly string OfficeObjectID = "idOfficeObject";
        /// <summary>
        /// Passed to dsm.Sign as the signature id and written as the SignatureProperty Target, so
        /// the property points back at this signature.
        /// </summary>
        private static readonly string SignatureID = "idPackageSignature";

        private static readonly string OfficeObjectXmlWorking =
            @" <SignatureProperties xmlns=""http://www.w3.org/2000/09/xmldsig#"">" +
            @"  <SignatureProperty Id=""idOfficeV1Details"" Target=""#{0}"">" +
            @"    <SignatureInfoV1 xmlns=""http://schemas.microsoft.com/office/2006/digsig"">" +
            @"      <SetupID>{1}</SetupID>" +
            @"      <SignatureText>Test User</SignatureText>" +
            @"      <ManifestHashAlgorithm>{2}</ManifestHashAlgorithm>" +
            @"    </SignatureInfoV1>" +
            @"  </SignatureProperty>" +
            @"</SignatureProperties>";

        /// <summary>
        /// Composite format template for String.Format. Any literal brace outside a slot must be
        /// doubled, or formatting throws FormatException. CreateOfficeObject hands the outer Object
        /// element to DataObject.LoadXml, and its SignatureProperties child becomes the object's
        /// data.
        /// </summary>
        private static readonly string OfficeObjectXml =
            @"<Object><SignatureProperties" +
            @"  xmlns=""http://www.w3.org/2000/09/xmldsig#""" +
            @">" +
            @"	<SignatureProperty Id=""idOfficeV1Details"" Target=""#{0}"">" +
            @"				<SignatureInfoV1 xmlns=""http://schemas.microsoft.com/office/2006/digsig"">" +
            @"					<SetupID>{1}</SetupID>" +
            @"					<SignatureText>{2}</SignatureText>" +
            @"					<ManifestHashAlgorithm>{4}</ManifestHashAlgorithm>" +
            @"					" +
            @"					" +
            @"					" +
            @"					<SignatureImage/>" +
            @"					<SignatureComments/>" +
            @"					<SignatureProviderId>{{00000000-0000-0000-0000-000000000000}}</SignatureProviderId>" +
            @"					<SignatureProviderUrl/>" +
            @"					<SignatureProviderDetails>9</SignatureProviderDetails>" +
            @"					<SignatureType>2</SignatureType>" +
            @"				</SignatureInfoV1>" +
            @"			</SignatureProperty>" +
            @"		</SignatureProperties></Object>";

        /// <summary>
        /// Copies the bytes into a MemoryStream and checks all package signatures in place. A
        /// package without signatures yields VerifyResult.NotSigned rather than an exception.
        /// </summary>
        public static VerifyResult Verify(byte[] docx)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                stream.Write(docx, 0, docx.Length);
                using (Package package = Package.Open(stream, FileMode.Open, FileAccess.ReadWrite))
                {
                    PackageDigitalSignatureManager dsm = new PackageDigitalSignatureManager(package);
                    // Passing false makes the manager check every signature instead of stopping at
                    // the first failure.
                    var verifyResult = dsm.VerifySignatures(false);
                    package.Flush();
                    return verifyResult;
                }
            }
        }
        /// <summary>
        /// Returns a new byte array holding the signed package; the caller's array is only read.
        /// When no certificate is passed, one is obtained from CertificateTools.SelectCertificate.
        /// The signature line must be added before signing, because any part changed after dsm.Sign
        /// would make verification fail.
        /// </summary>
        public static byte[] Sign(byte[] docx, DocxSigningOptions options, X509Certificate2 cert = null)
        {
            cert ??= CertificateTools.SelectCertificate();
            string setupId = "{311F00D9-D299-4B83-8345-A4624ABC0180}";
            using (MemoryStream stream = new MemoryStream())
            {
                stream.Write(docx, 0, docx.Length);



                // Closing the document at the end of this block saves the new paragraph and image
                // part back into the stream. Without that, Package.Open below would read and sign
                // the unmodified content.
                using (WordprocessingDocument document = WordprocessingDocument.Open(stream, true))
                {
                    // The returned braces-form GUID is passed on to SignAllParts, so the signed
                    // SetupID matches the signature line's Id.
                    setupId = AddSignature(document, options);
                    
                    document.Close();
                }


                // Reopens the same stream, now holding the edited document, at the packaging
                // level, where the digital signature manager works.
                using (Package package = Package.Open(stream, FileMode.Open, System.IO.FileAccess.ReadWrite))
                {
                    SignAllParts(package, cert, setupId, options.Name, options.Title);
                    package.Flush();
                }

                // ToArray copies the whole buffer whatever the current position, so the stream
                // need not be rewound.
                return stream.ToArray();
            }
        }
        /// <summary>
        /// Builds the list of part URIs and relationship selectors to sign, creates the office
        /// object, and signs with the certificate embedded in the signature part. The signature is
        /// written into the package passed in; the caller flushes it.
        /// </summary>
        static void SignAllParts(Package package, X509Certificate2 cert, string signatureGuid, string name, string title)
        {
            if (package == null)
            {
                throw new ArgumentNullException("SignAllParts(package)");
            }

            // Create a PackageDigitalSignatureManager wrapping the package instance
            PackageDigitalSignatureManager dsm = new PackageDigitalSignatureManager(package);

            // Embed a copy of the signer certificate in the signature
            dsm.CertificateOption = CertificateEmbeddingOption.InSignaturePart;

            // Determine what to sign - in this application we sign all eligible parts
            // of the package plus the package's origin-relationship-part-relationship and
            // signature-origin part-relationship part.
            List<Uri> partsToBeSigned = new List<Uri>();

            // GetParts returns the parts present at this point, which includes the image part
            // added by AddSignature.
            foreach (PackagePart part in package.GetParts())
            {
                partsToBeSigned.Add(part.Uri);
            }

            // add /_rels/.rels('s .rels)
            partsToBeSigned.Add(PackUriHelper.GetRelationshipPartUri(dsm.SignatureOrigin));

            // Add the signature origin part
            partsToBeSigned.Add(dsm.SignatureOrigin);
            // Add the package-relationship part  /_rels/.rels
            partsToBeSigned.Add(PackUriHelper.GetRelationshipPartUri(new Uri(@"/", UriKind.RelativeOrAbsolute)));


            // Create a list of signable package relationships, that is, the relationships to be signed
            List<PackageRelationshipSelector> signableRelationships = new List<PackageRelationshipSelector>();
            // Each package-level office-document relationship starts a recursive walk that adds
            // its target part and that part's internal relationships.
            foreach (PackageRelationship relationship in package.GetRelationshipsByType(RT_OfficeDocument))
            {
                CreateListOfSignableItems(relationship, partsToBeSigned, signableRelationships);
            }

            // to make things easier, sign the hash in the office object as SHA1
            // The office object carries the SignatureInfoV1 details; its SignatureProperty targets
            // the signature element by SignatureID, and the reference below points at the object
            // by OfficeObjectID, so both ids must match the values passed to Sign.
            DataObject officeObject = CreateOfficeObject(SignatureID, ManifestHashAlgorithm, signatureGuid, name, title);
            // create a new reference to point to it and include the manifest hash in it
            Reference reference = new Reference("#" + OfficeObjectID);

            // On failure the message is printed and the exception rethrown with "throw;", which
            // keeps the original stack trace.
            try
            {
                // The extra Reference makes the office object part of the signed content, so
                // changing its SignatureInfoV1 details afterwards breaks the signature.
                dsm.Sign(partsToBeSigned, cert, signableRelationships, SignatureID, new[] { officeObject }, new[] { reference });
            }

            catch (Exception ex)
            {
                Console.Out.WriteLine(ex.Message);
                throw;
            }
        }
        /// <summary>
        /// Formats and parses the template, then wraps the result in a DataObject with the fixed id
        /// that the Reference targets.
        /// </summary>
        static DataObject CreateOfficeObject(string signatureID, string manifestHashAlgorithm, string signId, string name, string title)
        {
            // signatureID, signId and the algorithm URI go in unescaped. A value containing markup
            // characters would make LoadXml throw XmlException; the GUID and URI used here contain
            // none.
            XmlDocument document = new XmlDocument();
            // Format slots are 0 signature id, 1 setup id, 2 name, 4 hash algorithm; the title in
            // slot 3 is not used by the template. The doubled braces around the provider id become
            // single braces after formatting. Name is XML-escaped, so a name containing < or &
            // stays text.
            document.LoadXml(String.Format(OfficeObjectXml, signatureID, signId, System.Security.SecurityElement.Escape(name), title, manifestHashAlgorithm));
            // LoadXml reads the Object element's attributes and takes its child nodes as the data.
            DataObject dataObject = new DataObject();
            dataObject.LoadXml(document.DocumentElement);
            // The Id is set after LoadXml, so it replaces whatever Id the element carried; the
            // template's Object element has none.
            dataObject.Id = OfficeObjectID;
            return dataObject;
        }
        /// <summary>
        /// Recurses through internal relationship targets, adding each part once; a part's own
        /// relationships are walked only while none of them is listed yet, which stops cycles
        /// between parts. Each relationship is added as a selector even when its target part was
        /// already visited.
        /// </summary>
        static void CreateListOfSignableItems(PackageRelationship relationship, List<Uri> partsToBeSigned, List<PackageRelationshipSelector> signableRelationships)
        {
            // Add the specified relationship to the list of signable-relationships
            PackageRelationshipSelector prs = new PackageRelationshipSelector(relationship.SourceUri,
            PackageRelationshipSelectorType.Id, relationship.Id);
            // Selectors pick relationships by source URI and Id, so only this exact relationship
            // is covered, not every relationship of the source part.
            signableRelationships.Add(prs);

            // If the relationship is external there are no additional parts to process.
            if (relationship.TargetMode == System.IO.Packaging.TargetMode.Internal)
            {
                // Next, add all the parts that this relationship and its (child) part have relationships with.
                PackagePart part = relationship.Package.GetPart
                (PackUriHelper.ResolvePartUri(relationship.SourceUri, relationship.TargetUri));
                // A part is listed once. Its own relationships are walked the first time the part
                // is reached, even when it was listed before the walk, and not again, which ends
                // the recursion on cyclic relationships.
                if (!partsToBeSigned.Contains(part.Uri))
                {
                    partsToBeSigned.Add(part.Uri);
                }
                // Example: part A links to B, and B links back to A. Walking A adds selectors with
                // source A, then recurses into B. B's link back to A is added as a selector, but a
                // selector with source A already exists, so A is not walked again and the
                // recursion ends.
                if (!signableRelationships.Exists(selector => selector.SourceUri == part.Uri))
                {
                    foreach (PackageRelationship partrelationship in part.GetRelationships())
                    {
                        CreateListOfSignableItems(partrelationship, partsToBeSigned, signableRelationships);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a VML picture holding a signature-line shape, places it in a new paragraph, and
        /// adds the EMF image the shape shows. Returns the setup id that Sign must pass into the
        /// signed office object.
        /// </summary>
        public static string AddSignature(WordprocessingDocument document, DocxSigningOptions options)
        {
            // Get the MainDocumentPart of the document.
            MainDocumentPart mainPart = document.MainDocumentPart;

            // Image relationship id is "ID_" plus 32 hex digits from the "N" format. The same
            // string goes into ImageData.RelationshipId and AddNewPart, which ties the shape to
            // its image part.
            string RelID = @"ID_";

            // Compute relationship ID of signature line image.
            var imageId = RelID + Guid.NewGuid().ToString("N");
            // The "B" format wraps the GUID in braces, the form used for both the signature line
            // Id and the SetupID in the office object.
            var setupId = Guid.NewGuid().ToString("B");


            var drawing1 = new Picture();

            // Picture shape type that shape1 refers to through Type "#_x0000_t75". Its EdgePath
            // reads the formula results by @index.
            var shapeType1 = new Shapetype()
            {
                Id = "_x0000_t75",
                CoordinateSize = "21600,21600",
                Filled = false,
                Stroked = false,
                OptionalNumber = 75,
                PreferRelative = true,
                EdgePath = "m@4@5l@4@11@9@11@9@5xe"
            };
            var stroke1 = new Stroke()
            {
                JoinStyle = StrokeJoinStyleValues.Miter
            };

            // Formulas are addressed by zero-based position, with @0 being the first. For example,
            // "sum @0 1 0" uses the first formula's result, so the append order below fixes what
            // each @n means.
            var formulas1 = new Formulas();
            var formula1 = new Formula()
            {
                Equation = "if lineDrawn pixelLineWidth 0"
            };
            var formula2 = new Formula()
            {
                Equation = "sum @0 1 0"
            };
            var formula3 = new Formula()
            {
                Equation = "sum 0 0 @1"
            };
            var formula4 = new Formula()
            {
                Equation = "prod @2 1 2"
            };
            var formula5 = new Formula()
            {
                Equation = "prod @3 21600 pixelWidth"
            };
            var formula6 = new Formula()
            {
                Equation = "prod @3 21600 pixelHeight"
            };
            var formula7 = new Formula()
            {
                Equation = "sum @0 0 1"
            };
            var formula8 = new Formula()
            {
                Equation = "prod @6 1 2"
            };
            var formula9 = new Formula()
            {
                Equation = "prod @7 21600 pixelWidth"
            };
            var formula10 = new Formula()
            {
                Equation = "sum @8 21600 0"
            };
            var formula11 = new Formula()
            {
                Equation = "prod @7 21600 pixelHeight"
            };
            var formula12 = new Formula()
            {
                Equation = "sum @10 21600 0"
            };

            // Reordering these appends would shift every @n reference in the later formulas and in
            // the EdgePath.
            formulas1.Append(formula1);
            formulas1.Append(formula2);
            formulas1.Append(formula3);
            formulas1.Append(formula4);
            formulas1.Append(formula5);
            formulas1.Append(formula6);
            formulas1.Append(formula7);
            formulas1.Append(formula8);
            formulas1.Append(formula9);
            formulas1.Append(formula10);
            formulas1.Append(formula11);
            formulas1.Append(formula12);
            var path1 = new Path()
            {
                AllowGradientShape = true,
                ConnectionPointType = Ovml.ConnectValues.Rectangle,
                AllowExtrusion = false
            };

            var shapetypeLock1 = new Ovml.Lock()
            {
                Extension = ExtensionHandlingBehaviorValues.Edit,
                AspectRatio = true
            };

            shapeType1.Append(stroke1);
            shapeType1.Append(formulas1);
            shapeType1.Append(path1);
            shapeType1.Append(shapetypeLock1);

            // A 192pt by 96pt display size keeps the 2:1 proportion of the 257 by 129 metafile
            // frame drawn in CreateSignatureMetafile.
            var shape1 = new Shape()
            {
                Id = "_x0000_i1025",
                Style = "width:192pt;height:96pt",
                Alternate = "Microsoft Office Signature Line...",
                Type = "#_x0000_t75"
            };

            var imageData1 = new ImageData()
            {
                Title = "",
                RelationshipId = imageId
            };
            // Locks grouping, rotation, cropping, vertices and text, so the shape can't be
            // reshaped in the editor.
            var shapeLock1 = new Ovml.Lock()
            {
                Extension = ExtensionHandlingBehaviorValues.Edit,
                Grouping = true,
                Ungrouping = true,
                Rotation = true,
                Cropping = true,
                Verticies = true,
                TextLock = true
            };

            // Id carries the setup id that also goes into the signed SetupID. ProviderId is the
            // same literal as the template's SignatureProviderId. The suggested signer fields come
            // straight from the options, including the email.
            var signatureLine1 = new Ovml.SignatureLine()
            {
                Extension = ExtensionHandlingBehaviorValues.Edit,
                IsSignatureLine = true,
                Id = setupId,
                ProviderId = "{00000000-0000-0000-0000-000000000000}",
                SuggestedSigner = options.Name,
                SuggestedSigner2 = options.Title,
                SuggestedSignerEmail = options.Email
            };

            shape1.Append(imageData1);
            shape1.Append(shapeLock1);
            shape1.Append(signatureLine1);

            drawing1.Append(shapeType1);
            drawing1.Append(shape1);

            Paragraph paragraph1 = new Paragraph();
            Run run1 = new Run();
            paragraph1.Append(run1);
            run1.Append(drawing1);

            // A PagePosition other than First or Last inserts no paragraph, yet the image part
            // below is still added.
            switch (options.PagePosition)
            {
                case PagePositionEnum.First:
                    // Index 0 puts the signature line before all existing body content.
                    mainPart.Document.Body.InsertAt(paragraph1, 0);
                    break;
                case PagePositionEnum.Last:
                    mainPart.Document.Body.Append(paragraph1);
                    break;
            }

            // The image/x-emf content type matches the metafile bytes that CreateSignatureMetafile
            // produces.
            GenerateImagePartContent(mainPart.AddNewPart<ImagePart>("image/x-emf", imageId), options.Name, options.Title);

            return setupId;
        }

        public static void GenerateImagePartContent(ImagePart imagePart1, string signerName, string signerTitle)
        {


            // The name and title become the two text lines under the rule. If the metafile can't
            // be created, the array is null and the MemoryStream constructor throws
            // ArgumentNullException.
            MemoryStream data = new MemoryStream(CreateSignatureMetafile(new string[] { signerName, signerTitle }));
            imagePart1.FeedData(data);
            data.Close();
        }

        /// <summary>
        /// Decodes base64 text into a new stream positioned at 0. Invalid base64 throws
        /// FormatException.
        /// </summary>
        public static System.IO.Stream GetBinaryDataStream(string base64String)
        {
            return new System.IO.MemoryStream(System.Convert.FromBase64String(base64String));
        }


        /// <summary>
        /// Draws the signature block into an in-memory EMF and returns its bytes, or null if the
        /// metafile can't be created. The layout is an "X" at y 40, a rule at y 77 from x 0 to 254,
        /// then one text line every 15 units starting at 80. For example, two lines land at y 80
        /// and y 95.
        /// </summary>
        private static byte[] CreateSignatureMetafile(string[] lines)
        {
            Metafile metafile = null;

            Bitmap referenceBitmap = new Bitmap(257, 129);
            Graphics referenceGraphics = Graphics.FromImage(referenceBitmap);

            // The reference bitmap's device context sets the metafile's resolution. It must be
            // released on both the failure path and the success path before the graphics object is
            // disposed.
            IntPtr hdc = referenceGraphics.GetHdc();
            using (MemoryStream stream = new MemoryStream())
            {
                try
                {
                    // Create the new Metafile
                    metafile = new Metafile(stream, hdc);
                }
                catch (Exception)
                {
                    referenceGraphics.ReleaseHdc(hdc);
                    referenceGraphics.Dispose();
                    referenceBitmap.Dispose();

                    return null;
                }

                // Now, using the associated hdc (which sets the resolution), create a graphics surface to do the drawing
                Graphics g = Graphics.FromImage(metafile);

                // The frame rectangle matches the 257 by 129 reference bitmap. It is drawn with a
                // transparent pen, so it adds no visible line.
                System.Drawing.Rectangle rc = new System.Drawing.Rectangle(0, 0, 257, 129);

                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;

                Pen pen = new Pen(System.Drawing.Color.Black, 1);
                Pen transPen = new Pen(System.Drawing.Color.Transparent, 0);
                System.Drawing.Font fontX = new System.Drawing.Font("Verdana", 20f);
                Brush brush = new SolidBrush(System.Drawing.Color.Black);
                g.DrawRectangle(transPen, rc);
                g.DrawString("X", fontX, brush, 0, 40);
                g.DrawLine(pen, 0, 77, 254, 77);

                System.Drawing.Font font2 = new System.Drawing.Font("Verdana", 9f);
                // The first text line starts three units below the rule at y 77.
                int offset = 80;

                foreach (var line in lines)
                {

                    g.DrawString(line, font2, brush, 0.0f, offset);
                    offset += 15;
                }

                referenceGraphics.ReleaseHdc(hdc);
                g.Dispose();
                referenceGraphics.Dispose();
                referenceBitmap.Dispose();
                pen.Dispose();
                transPen.Dispose();
                fontX.Dispose();
                font2.Dispose();
                brush.Dispose();
                // Disposing the metafile completes the EMF data in the stream, so it must happen
                // before ToArray.
                metafile.Dispose();

                return stream.ToArray();
            }
        }



        /// <summary>
        /// Base64-encoded bytes. GetBinaryDataStream is the helper here that turns such text into a
        /// readable stream.
        /// </summary>
        public static string imagePart1Data = @"AQAAAGwAAADw////HQAAAA0BAABuAAAAUP7//w8DAABZHAAAmgsAACBFTUYAAAEAhAkAACwAAAACAAAAAAAAAAAAAAAAAAAAgAcAALAEAAAGAgAARAEAAAAAAAAAAAAAAAAAAHDnBwCg8QQARgAAACwAAAAgAAAARU1GKwFAAQAcAAAAEAAAAAIQwNsBAAAAYAAAAGAAAABGAAAAlAAAAIgAAABFTUYrH0AEAAwAAAAAAAAAHkAJAAwAAAAAAAAAIUAHAAwAAAAAAAAAIkACAAwAAAAAAAAAJEACAAwAAAAAAAAACEAAAjAAAAAkAAAAAhDA2wAAAACAAAAAAAAAAAAAgD8AAAAAAhDA2wAAAAAAAAD/DUAAQBgAAAAMAAAAAgAAAAAATQD+AE0AIQAAAAgAAABiAAAADAAAAAEAAAA6AAAADAAAAAoAAAAkAAAAJAAAAAAAgD0AAAAAAAAAAAAAgD0AAAAAAAAAAAIAAABfAAAAOAAAAAEAAAA4AAAAAAAAADgAAAAAAAAAACIBABAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAACUAAAAMAAAAAQAAACUAAAAMAAAABQAAgFcAAAAkAAAA8P///z0AAAANAQAAXAAAAAIAAAD4/8gE2A/IBCUAAAAMAAAABwAAgCUAAAAMAAAAAAAAgCQAAAAkAAAAAACAQQAAAAAAAAAAAACAQQAAAAAAAAAAAgAAACgAAAAMAAAAAQAAADoAAAAMAAAACgAAAEYAAABwAAAAZAAAAEVNRisIQAEGNAAAACgAAAACEMDbAACgQQMAAAAAAAAAAAAAAAcAAABWAEUAUgBEAEEATgBBAAAAHEABgCwAAAAgAAAAAAAA//////8BAAAAAAAAAAAA8EEAAAAAAAAAAFgAAAASAAAADAAAAAEAAAAYAAAADAAAAAAAAAAWAAAADAAAABgAAABSAAAAcAEAAAEAAADl////AAAAAAAAAAAAAAAAkAEAAAAAAMwHAAQAVgBlAHIAZABhAG4AYQAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAVAIAAMC/OZC2AAAAsLkn/1QCAAAAAAAAVAIAAPA0AABUAgAAsLkn/1QCAAAAAAAAAAAAAAEAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAMHIWIAAAAApDVPxf5/AAADByFiAAAAAOBR6/9UAgAAqcA5kLYAAADwB9qrAAAAADxS6/9UAgAAAwAAAP5/AAABAAAAAAAAAEKkqgEAAAAAAAAAAAAAAAC+CNqr/n8AAOBR6/9UAgAAUQAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA4FHr/1QCAADLoNbE/n8AADDBOZC2AAAAkcE5kLYAAADQTOv/VAIAAAAAAABkdgAIAAAAACUAAAAMAAAAAQAAAFQAAABUAAAABAAAAB0AAAAVAAAAPAAAAAEAAABV1ddBAADYQQQAAAA4AAAAAQAAAEwAAAAAAAAAAAAAAAAAAAD//////////1AAAABYAAAAEgAAACUAAAAMAAAADQAAgEYAAACIAAAAfAAAAEVNRisIQAIGNAAAACgAAAACEMDbAAAQQQMAAAAAAAAAAAAAAAcAAABWAEUAUgBEAEEATgBBAAAAHEACgEQAAAA4AAAAAAAA//////8OAAAAAAAAAAAAoEIAAAAAAAAAAFAAbABhAG0AZQBuACAASQBnAG4AYQB0AG8AdgASAAAADAAAAAEAAAAYAAAADAAAAAAAAAAWAAAADAAAABgAAAAoAAAADAAAAAEAAABSAAAAcAEAAAEAAAD0////AAAAAAAAAAAAAAAAkAEAAAAAAMwHAAQAVgBlAHIAZABhAG4AYQAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAABAAAAAAq7AAAAAAAAAwchYgAAAAA6I1bF/n8AAKc8Crv/////AQAAAAAAAACv2twvszAAAKc8Crv/////AAAAAAAAAABhJA3H/n8AAKc8Crv/////AAAKAAAAAABAwTmQtgAAAAgAAAD+fwAAEAAAAFQCAAChW1/HAAAAAAIAAAAAAAAApzy7//////9EawAACrsKAGgnev5UAgAApzy7//////9EawAACrsKAHjAOZC2AAAAUQAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA4FHr/1QCAADLoNbE/n8AADDBOZC2AAAAkcE5kLYAAADQTOv/VAIAAAAAAABkdgAIAAAAACUAAAAMAAAAAQAAAFQAAACgAAAAAQAAAFAAAABfAAAAXQAAAAEAAABV1ddBAADYQQEAAABcAAAADgAAAEwAAAAAAAAAAAAAAAAAAAD//////////2gAAABQAGwAYQBtAGUAbgAgAEkAZwBuAGEAdABvAHYABwAAAAMAAAAHAAAADAAAAAcAAAAIAAAABAAAAAUAAAAIAAAACAAAAAcAAAAFAAAABwAAAAcAAAAlAAAADAAAAA0AAIBGAAAAYAAAAFQAAABFTUYrHEACgFAAAABEAAAAAAAA//////8TAAAAAAAAAAAAvkIAAAAAAAAAAEgAZQBhAGQAIABvAGYAIABkAGUAdgBlAGwAbwBwAG0AZQBuAHQAAAASAAAADAAAAAEAAAAYAAAADAAAAAAAAAAWAAAADAAAABgAAAAlAAAADAAAAAEAAABUAAAAwAAAAAEAAABfAAAAgQAAAGwAAAABAAAAVdXXQQAA2EEBAAAAawAAABMAAABMAAAAAAAAAAAAAAAAAAAA//////////90AAAASABlAGEAZAAgAG8AZgAgAGQAZQB2AGUAbABvAHAAbQBlAG4AdABVIQkAAAAHAAAABwAAAAgAAAAEAAAABwAAAAQAAAAEAAAACAAAAAcAAAAHAAAABwAAAAMAAAAHAAAACAAAAAwAAAAHAAAACAAAAAUAAAAlAAAADAAAAA0AAIBMAAAAZAAAAP////8eAAAA/gAAAG4AAAD/////HgAAAAABAABRAAAAKQCqAAAAAAAAAAAAAACAPwAAAAAAAAAAAACAPwAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAIgAAAAwAAAD/////RgAAABwAAAAQAAAARU1GKwJAAAAMAAAAAAAAAA4AAAAUAAAAAAAAABAAAAAUAAAA";
    }
}
