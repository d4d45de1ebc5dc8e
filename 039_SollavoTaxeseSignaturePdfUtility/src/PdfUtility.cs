/*
 * Adds signature form fields to a copy of a PDF, placing them on pages chosen by matching page
 * text. AddSignatureFields parses the XML into signature forms, opens the source file and creates
 * the destination file, then scans the pages in order; each page can claim at most one form whose
 * match lines all appear among its words. A new AcroForm then gets one signature field per
 * signature on a claimed page, sized from that signature's line and column. After saving, forms
 * that found a page are appended to the list exposed by SignatureForms and SignatureFormAt, and if
 * no form found a page an exception is thrown.
 */
namespace Sollavo.Taxes.eSignature.PdfUtility
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using MELREMEX.PdfMerge;

    public class PdfUtility
    {
        /// <summary>
        /// Opened by LoadPdfFile and held in fields so the finally block in AddSignatureFields can
        /// dispose them even when building the document fails.
        /// </summary>
        private Stream _sourceFileStream;
        private Stream _destinationFileStream;
        /// <summary>
        /// Grows across every AddSignatureFields call on this instance; nothing here clears it.
        /// </summary>
        private List<SignatureForm> _signatureForms;

        public PdfUtility()
        {
            _signatureForms = new List<SignatureForm>();
        }

        public void AddSignatureFields(string pdfSourceFile, string xml, string pdfDestinationFile)
        {
            PdfDocument pdfDocument = null;

            try
            {
                // Parsing comes first, so invalid XML throws before any file is opened or created.
                var signatureForms = XmlParser.ParseXmlDocument(xml);
                pdfDocument = LoadPdfFile(pdfSourceFile, pdfDestinationFile);
                AddSignatures(pdfDocument, signatureForms);
                pdfDocument.Save();
                // Runs after Save, so when no form was found the exception is raised after the
                // output has been saved.
                CheckAllSignatureFormsFound(signatureForms);
            }
            finally
            {
                // Each resource is disposed only if it was created, because an early failure
                // leaves the later ones null; the document is disposed before the two streams it
                // was built over.
                if (pdfDocument != null)
                {
                    pdfDocument.Dispose();
                }

                if (_sourceFileStream != null)
                {
                    _sourceFileStream.Dispose();
                }

                if (_destinationFileStream != null)
                {
                    _destinationFileStream.Dispose();
                }
            }
        }

        public IEnumerable<SignatureForm> SignatureForms
        {
            get { return _signatureForms; }
        }

        public SignatureForm SignatureFormAt(int index)
        {
            // Valid indexes run from 0 to Count - 1, so an empty list rejects every index.
            if (index >= _signatureForms.Count || index < 0)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            return _signatureForms[index];
        }

        private PdfDocument LoadPdfFile(string sourceFile, string destinationFile)
        {
            var path = Path.GetDirectoryName(destinationFile);

            // An empty directory part, as for a bare file name, means the current directory and is
            // skipped.
            if (!string.IsNullOrEmpty(path) && !Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            _sourceFileStream = File.OpenRead(sourceFile);
            // File.Create overwrites any existing destination file.
            _destinationFileStream = File.Create(destinationFile);

            return new PdfDocument(_destinationFileStream, _sourceFileStream);
        }

        private void AddSignatures(PdfDocument pdfDocument, List<SignatureForm> signatures)
        {
            // Pages must be assigned first, because AddSignatureField skips signatures whose form
            // found no page.
            SetSignaturesPages(pdfDocument, signatures);

            var pdfAcroForm = new PdfAcroForm(pdfDocument);
            pdfDocument.AcroForm = pdfAcroForm;

            foreach (var signatureInfo in signatures.SelectMany(signatureForm => signatureForm.Signatures))
            {
                AddSignatureField(pdfDocument, signatureInfo);
            }
        }

        private void AddSignatureField(PdfDocument pdfDocument, SignatureInfo signature)
        {
            if (!signature.PageFound) return;

            var pdfPage = pdfDocument.RetrievePage(signature.PageIndex);

            // The rectangle is computed from this page's own MediaBox, so pages of different sizes
            // get proportionally placed fields.
            var rectangle = new PdfRectangle(signature.GetSignatureRectangle(pdfPage.MediaBox.Width, pdfPage.MediaBox.Height));

            pdfDocument.AcroForm.AddSignature(signature.SignatureName, pdfPage, rectangle);
        }

        private static void SetSignaturesPages(PdfDocument pdfDocument, IEnumerable<SignatureForm> signatures)
        {
            // Works on a copy so claimed forms can be removed without changing the caller's list,
            // which CheckAllSignatureFormsFound reads later.
            var signatureForms = signatures.ToList();

            for (var pageIndex = 0; pageIndex < pdfDocument.PageCount; pageIndex++)
            {
                var pdfWords = pdfDocument.RetrievePage(pageIndex).ExtractText(96, 96);

                var signatureForm = FindSignatureForm(signatureForms, pdfWords);

                if (signatureForm != null)
                {
                    signatureForm.PageIndex = pageIndex;
                    signatureForm.PageFound = true;
                    signatureForms.Remove(signatureForm);
                }

                if (!signatureForms.Any()) break;
            }
        }

        private static SignatureForm FindSignatureForm(List<SignatureForm> signatureForms, IEnumerable<PdfWord> words)
        {
            // Counts are per page, and the same form objects are tested on every page, so they
            // start from zero each time.
            signatureForms.ForEach(signatureForm => { signatureForm.LineMatchesOnPage = 0; });

            foreach (var word in words)
            {
                foreach (var f in signatureForms)
                {
                    var matchFound = false;
                    // A word adds one to a form's count if it starts with any of that form's match
                    // lines. Example: match lines "A" and "B" with page words "Ax" then "By" give
                    // counts 1 then 2, and the form is returned at "By".
                    if (f.MatchLines.Any(matchLine => word.Text.StartsWith(matchLine)))
                    {
                        f.LineMatchesOnPage++;
                        matchFound = true;
                    }

                    // The matchFound guard means a form with no match lines (0 == 0) is never
                    // returned.
                    if (matchFound && f.MatchLines.Count() == f.LineMatchesOnPage)
                    {
                        return f;
                    }
                }
            }

            return null;
        }

        private void CheckAllSignatureFormsFound(List<SignatureForm> signatureForms)
        {
            // Throws only when no form at all found a page; a partial set is accepted and only the
            // found forms are kept.
            if (!signatureForms.Any(f => f.PageFound))
            {
                throw new SignatureFormsNotFoundException("No Signature Pages found!:");
            }

            _signatureForms.AddRange(signatureForms.Where(f => f.PageFound));
        }
    }
}
