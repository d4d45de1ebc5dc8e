#region Using Directives

using System;
using System.Drawing.Imaging;
using MELREMEX.PdfMerge.Filters;
using System.Drawing.Drawing2D;

#endregion

namespace MELREMEX.PdfMerge
{
    /// <summary>
    /// Represents a PDF annotation
    /// </summary>
    public sealed class PdfAnnotation
    {
        /// <summary>
        /// Stored only for CreateAppearance, which passes it to new forms; the Owner property reads
        /// the document from the indirect object instead.
        /// </summary>
        private PdfDocument owner;

        /// <summary>
        /// The indirect object listed in the page's Annots array; the page refers to the annotation
        /// through it, not through the dictionary.
        /// </summary>
        private PDFIndirectObject self;

        /// <summary>
        /// Every property below reads and writes this dictionary; it becomes the body of the
        /// indirect object once linked in the constructor.
        /// </summary>
        private PDFDictionary selfInner;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="OwnerDocument">The owner of the new annotation</param>
        /// <param name="PdfPage">Page to associate to new annotation</param>
        public PdfAnnotation(PdfDocument OwnerDocument, PdfPage PdfPage)
        {
            // The document must be set before CreateNewUniqueIndirectObject is called, because the
            // new object number comes from it.
            this.owner = OwnerDocument;

            // this object identifies the indirect object handled by the document class
            this.self = this.owner.CreateNewUniqueIndirectObject();

            // this object will hold all information about the annotation
            this.selfInner = new PDFDictionary();

            // linking the indirect object to the memory representation of the pdf
            this.self.InnerPDFObject = this.selfInner;

            // seting annotation's type to ANNOT
            this.Type = "Annot";

            // setting the default annotation subtype to TEXT
            this.Subtype = "Text";

            // retrieving the annotation array of a given page (given by the PdfPage parameter)
            PDFArray annotasArray = PdfPage.PageDictionary["Annots"] as PDFArray;

            // no annotation array? create a new one
            if (null == annotasArray)
            {
                // Created only when the page has no Annots entry, so earlier annotations on the
                // same page are kept and the new one is appended.
                annotasArray = new PDFArray();
                PdfPage.PageDictionary["Annots"] = annotasArray;
            }

            // linking the annotation to the page annotation vector
            annotasArray.Add(this.self);
        }

        /// <summary>
        /// The owner of an annotation
        /// </summary>
        internal PdfDocument Owner
        {
            get
            {
                return this.self.Owner;
            }
        }

        /// <summary>
        /// Pdf defined annotation type
        /// </summary>
        internal string Type
        {
            set
            {
                this.selfInner["Type"] = value;
            }
        }

        /// <summary>
        /// Pdf defined annotation sub type
        /// </summary>
        internal string Subtype
        {
            set
            {
                this.selfInner["Subtype"] = value;
            }
        }

        /// <summary>
        /// Annotation contents
        /// </summary>
        public string Contents
        {
            get
            {
                return (string)this.selfInner["Contents"];
            }
            set
            {
                this.selfInner["Contents"] = new PDFString(value);
            }
        }

        /// <summary>
        /// Annotation's title
        /// </summary>
        public string Title
        {
            get
            {
                return (string)this.selfInner["T"];
            }
            set
            {
                this.selfInner["T"] = new PDFString(value);
            }
        }

        /// <summary>
        /// When the annotation is open or closed
        /// </summary>
        public bool IsOpen
        {
            set
            {
                this.selfInner["Open"] = new PDFBoolean(value);
            }
        }

        /// <summary>
        /// Annotation text (mostly the name of the icon)
        /// </summary>
        public string Name
        {
            get
            {
                return (string)this.selfInner["Name"];
            }
            set
            {
                this.selfInner["Name"] = value;
            }
        }

        /// <summary>
        /// Annotation bounds
        /// </summary>
        public PdfRectangle Bounds
        {
            get
            {
                // Returns null if Rect was never set, which makes the getters of the appearance
                // properties fail when they size a new form.
                return (PdfRectangle)this.selfInner["Rect"];
            }
            set
            {
                this.selfInner["Rect"] = value;
            }
        }

        /// <summary>
        /// Annotation normal appearance
        /// </summary>
        public PdfForm NormalAppearance
        {
            get
            {
                return this.CreateAppearance("N", null, null);
            }
            set
            {
                this.CreateAppearance("N", null, value);
            }
        }

        /// <summary>
        /// Annotation rollover appearance
        /// </summary>
        public PdfForm RolloverAppearance
        {
            get
            {
                return this.CreateAppearance("R", null, null);
            }
            set
            {
                this.CreateAppearance("R", null, value);
            }
        }

        /// <summary>
        /// Annotation down appearance
        /// </summary>
        public PdfForm DownAppearance
        {
            get
            {
                return this.CreateAppearance("D", null, null);
            }
            set
            {
                this.CreateAppearance("D", null, value);
            }
        }

        /// <summary>
        /// Finds or creates the AP entry named appType (N, R or D). With a null override it returns
        /// the existing form or creates one the size of Bounds; otherwise it stores the given form
        /// and returns it. Transform is not used.
        /// </summary>
        private PdfForm CreateAppearance(string appType, Matrix Transform, PdfForm OverrideWithThisPdfForm)
        {
            PdfForm oj;

            PDFDictionary apDictionary = this.selfInner["AP"] as PDFDictionary;
            // The AP dictionary is created on first use, so an annotation never given an
            // appearance has no AP entry.
            if (null == apDictionary)
                this.selfInner["AP"] = apDictionary = new PDFDictionary();

            // we retrieve the PdfForm based on the indirect reference on the given name N, R or D
            PDFIndirectObject formAppearance = apDictionary[appType] as PDFIndirectObject;

            if (null == OverrideWithThisPdfForm)
            {
                if (null == formAppearance)
                {
                    // a new form is instantiated here
                    oj = new PdfForm(this.owner, new PdfRectangle(0, 0, this.Bounds.Width, this.Bounds.Height));

                    // there will be indirect to another form
                    apDictionary[appType] = oj;
                }
                else
                    oj = (PdfForm)formAppearance;
            }
            else
            {
                // the given form replaces the appearance on the given name N, R or D
                apDictionary[appType] = OverrideWithThisPdfForm;

                oj = OverrideWithThisPdfForm;
            }

            return oj;
        }
    }
}
