/*
 * Holds one form read from the XML: the text lines that identify its page, the signatures to place
 * on it, and the page state set while scanning. Setting PageIndex or PageFound pushes that state
 * down to every signature, which is what AddSignatureField reads.
 */
namespace Sollavo.Taxes.eSignature.PdfUtility
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    public class SignatureForm
    {
        [XmlArray("MatchLines")]
        [XmlArrayItem("MatchLine", typeof(string))]
        public string[] MatchLines { get; set; }

        [XmlArray("Signatures")]
        [XmlArrayItem(typeof(SignatureInfo), ElementName = "Signature")]
        public List<SignatureInfo> Signatures { get; set; }

        private int _pageIndex;

        public int PageIndex
        {
            get { return _pageIndex; }
            set
            {
                _pageIndex = value;
                // Signatures must be non-null before this setter is used.
                Signatures.ForEach(signature => { signature.PageIndex = _pageIndex; });
            }
        }

        private bool _pageFound;

        public bool PageFound
        {
            get { return _pageFound; }
            set
            {
                _pageFound = value;
                Signatures.ForEach(signature => { signature.PageFound = true; });
            }
        }

        /// <summary>
        /// Scratch counter that FindSignatureForm resets and increments for each page.
        /// </summary>
        internal int LineMatchesOnPage { get; set; }

        public void FillSignatureNames()
        {
            Signatures.ForEach(signature =>
                                   {
                                       // The result becomes the PDF field name; FormName W2,
                                       // FormCopy 1, EntryName Box and SignatureType Main give
                                       // Signature_W2_1_Box_Main.
                                       signature.SignatureName =
                                           string.Format("Signature_{0}_{1}_{2}_{3}", signature.FormName,
                                                         signature.FormCopy, signature.EntryName,
                                                         signature.SignatureType);
                                   });
        }
    }
}
