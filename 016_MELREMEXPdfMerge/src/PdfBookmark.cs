using System;
using MELREMEX.PdfMerge.Images;
using System.Drawing;

namespace MELREMEX.PdfMerge
{
    /// <summary>
    /// Represents a bookmark, wich is also known as outline node in the official PDF specification
    /// </summary>
    public sealed class PdfBookmark
    {
        private PdfDocument owner;
        //the reference to me and my inner dictionary
        private PDFIndirectObject self;
        private PDFDictionary selfInner;
        private bool isOpen;

        //Gets the document that owns thie bookmark
        public PdfDocument Owner
        {
            get
            {
                return self.Owner;
            }
        }

        /// <summary>
        /// Gets the parent of the bookmark. The parent of a bookmark is other bookmark in the hieritance
        /// </summary>
        public PdfBookmark Parent
        {
            get
            {
                // A new PdfBookmark wrapper is created on each read, so two reads give different
                // instances over the same dictionary.
                return (PdfBookmark)selfInner["Parent"];
            }
            private set
            {
                selfInner["Parent"] = (PDFObject)value;
            }
        }
        /// <summary>
        /// Gets the previous bookmark in the outline hierarchy, or null if there is no previous sibling 
        /// </summary>
        public PdfBookmark Prev
        {
            get
            {
                return (PdfBookmark)selfInner["Prev"];
            }
            private set
            {
                selfInner["Prev"] = (PDFObject)value;
            }
        }

        /// <summary>
        /// Gets the next bookmark in the outline hierarchy, or null if there is no next sibling
        /// </summary>
        public PdfBookmark Next
        {
            get
            {
                return (PdfBookmark)selfInner["Next"];
            }
            private set
            {
                selfInner["Next"] = (PDFObject)value;
            }
        }

        /// <summary>
        /// Gets the first child of this bookmark, or retuns null if this bookmark has no children
        /// </summary>
        public PdfBookmark First
        {
            get
            {
                return (PdfBookmark)selfInner["First"];
            }
            private set
            {
                selfInner["First"] = (PDFObject)value;
            }
        }

        /// <summary>
        /// Gets the last child of this bookmark. or returns null if there are no children
        /// </summary>
        public PdfBookmark Last
        {
            get
            {
                return (PdfBookmark)selfInner["Last"];
            }
            private set
            {
                selfInner["Last"] = (PDFObject)value;
            }
        }
        /// <summary>
        /// Gets the number of direct descendants of this bookmark. If defined by a negative sign, this bookmark is shown closed by default while a positive integer shows it openned
        /// This implementation is metadata only, because careless implementation can lead to errors in outline hierarchy
        /// </summary>
        public int Count
        {
            get
            {
                PDFObject pc = selfInner["Count"];
                if (pc == null) return 0;
                // Count is stored signed to mark open or closed; this getter always returns the
                // magnitude.
                return Math.Abs((int)(float)pc);
            }
            private set
            {
                int total = value;
                total = Math.Abs(total);
                // The sign follows this bookmark's isOpen flag: open is positive, closed is
                // negative, for example 3 becomes -3 when closed.
                total = isOpen ? total : -total;

                selfInner["Count"] = (PDFObject)total;
            }
        }
        /// <summary>
        /// Gets or sets the text that is displayed in the bookmark
        /// </summary>
        public string Title
        {
            get
            {
                // A missing Title gives whatever the string conversion of null yields.
                return (string)selfInner["Title"];
            }
            set
            {
                selfInner["Title"] = new PDFString(value);
            }
        }

        /// <summary>
        /// Gets or sets the destination keyword of the bookmark, wich is used if bookmark is clicked
        /// </summary>
        public PdfDestination Destination
        {
            get
            {
                return (PdfDestination)selfInner["Dest"];
            }
            set
            {
                //If there is a previous action, throw exception
                if (null != selfInner["A"])
                {
                    throw new Exception("PdfBookmark: Cannot set a destination if an action was previously set");
                }

                selfInner["Dest"] = (PDFObject)value;
            }
        }
        /// <summary>
        /// Gets or sets the action keyword if the bookmark (If Destination is set, set this to null)
        /// </summary>
        public PDFObject Action
        {
            get
            {
                throw new Exception("Bookmark: Action (A) node not implemented");
            }
            set
            {
                throw new Exception("Bookmark: Action (A) node not implemented");
            }
        }
        /// <summary>
        /// Gets or sets the structure element keyword of the bookmark, wich is used if the document is tagged
        /// </summary>
        public PDFObject StructureElement
        {
            get
            {
                throw new Exception("Bookmark: StructureElement (SE) node not implemented");
            }
            set
            {
                throw new Exception("Bookmark: StructureElement (SE) node not implemented");

            }
        }
        /// <summary>
        /// Gets or sets the font color that shows the bookmark (C keyword)
        /// </summary>
        public Color Color
        {
            get
            {
                PDFArray pc = selfInner["C"] as PDFArray;

                // A missing C entry reads as black.
                if (pc == null) return Color.Black;

                // The stored components are 0 to 1 and are scaled to 0 to 255; for example 0.5
                // gives 127 after truncation.
                return Color.FromArgb(
                    (int)((double)pc[0] * 255),
                    (int)((double)pc[1] * 255),
                    (int)((double)pc[2] * 255));
            }
            set
            {
                PDFArray p = new PDFArray();
                // Colours are stored as 0 to 1 fractions, for example R 255 becomes 1.0; alpha is
                // dropped.
                p.Add((PDFObject)(double)(value.R / 255.0));
                p.Add((PDFObject)(double)(value.G / 255.0));
                p.Add((PDFObject)(double)(value.B / 255.0));

                selfInner["C"] = p;
            }
        }
        /// <summary>
        /// Gets or sets if the text is drawn in bold
        /// </summary>
        public bool Bold
        {
            get
            {
                PDFObject po = selfInner["F"];
                if (po == null) return false;
                // F is a bit field: bit 1 (value 1) is italic and bit 2 (value 2) is bold.
                int f = (int)(float)po;
                return ((f & 0x02) > 0);
            }
            set
            {
                int total = 0;
                PDFObject po = selfInner["F"];
                if (po != null) total = (int)(float)po;
                // The bold bit is set or cleared according to value; other bits are kept.
                total = value ? (total | 2) : (total & ~2);
                // The F entry is removed rather than written as 0.
                if (total == 0)
                {
                    selfInner["F"] = null;
                }
                else
                {
                    selfInner["F"] = (PDFObject)total;
                }
            }
        }
        /// <summary>
        /// Gets or sets if the text is drawn in italic
        /// </summary>
        public bool Italic
        {
            get
            {
                PDFObject po = selfInner["F"];
                if (po == null) return false;
                int f = (int)(float)po;
                return ((f & 0x01) > 0);
            }
            set
            {
                int total = 0;
                PDFObject po = selfInner["F"];
                if (po != null) total = (int)(float)po;
                // As with Bold, the italic bit is set or cleared according to value.
                total = value ? (total | 1) : (total & ~1);
                if (total == 0)
                {
                    selfInner["F"] = null;
                }
                else
                {
                    selfInner["F"] = (PDFObject)total;
                }
            }
        }
        /// <summary>
        /// Initializes a new bookmark from the indirect object source
        /// </summary>
        /// <param name="Source"></param>
        private PdfBookmark(PDFIndirectObject Source)
        {
            this.self = Source;
            // selfInner is null when the inner object is not a dictionary; the conversion operator
            // admits only dictionary-backed sources.
            this.selfInner = self.InnerPDFObject as PDFDictionary;
            this.owner = Source.Owner;
            //Determine if this outline is open
            PDFObject pc = selfInner["Count"];
            isOpen = true;
            if (pc != null)
            {
                // A negative stored Count means the bookmark starts closed; a missing Count means
                // open.
                if ((int)(float)pc < 0)
                {
                    isOpen = false;
                }
            }
        }

        /// <summary>
        /// Creates a new PdfBookmark from current PdfDocument and attaches it to the parent bookmark reference. If parent is null, a new top-level bookmark is created
        /// </summary>
        /// <param name="OwnerDocument">The owner document</param>
        /// <param name="Parent">The parent PdfBookmark in the hierarchy, or null if it's a top-level (root) bookmark</param>
        /// <param name="isOpen">true if sub-bookmarks are shown by default</param>
        public PdfBookmark(PdfDocument OwnerDocument, PdfBookmark Parent, bool isOpen)
        {
            //Initialize me
            owner = OwnerDocument;
            // Each bookmark gets its own numbered indirect object so that siblings and parents can
            // refer to it.
            self = owner.CreateNewUniqueIndirectObject();
            this.isOpen = isOpen;
            selfInner = new PDFDictionary();
            //This is needed or self will be null
            self.InnerPDFObject = selfInner;
            

            //Initialize my dictionary
            if (Parent == null)
            {
                //This is a top level bookmark, create a new root outline
                Owner.Catalog["Outlines"] = self;
                // The viewer is asked to show the outline panel when the document opens.
                Owner.Catalog["PageMode"] = "UseOutlines";
            }
            else
            {
                //sub level bookmark
                this.Parent = Parent;
                //Determine if there is another sibling previous me
                PdfBookmark prev = Parent.Last;

                this.Prev = null;

                
                if (prev == null)
                {
                    //this is the first bookmark of this parent, make me the first/last
                    Parent.First = Parent.Last = this;
                }
                else
                {
                    //This bookmark has a next sibling, update it to me as its next valid sibling
                    Parent.Last = this;
                    prev.Next = this;
                    this.Prev = prev;
                }

                //update the Open count
                if (isOpen)
                {
                    Parent.Count = Parent.Count + 1;
                }
            }
               
        }

        /// <summary>
        /// Explicitly converts a PDFObject reference to a PDFBookmark object, if possible
        /// </summary>
        /// <param name="Source">The reference</param>
        /// <returns>A new PDFBookmark object or null</returns>
        public static explicit operator PdfBookmark(PDFObject Source)
        {
            // Any indirect object holding a dictionary converts, whether or not it really is an
            // outline node.
            if (Source is PDFIndirectObject && (Source as PDFIndirectObject).InnerPDFObject is PDFDictionary)
            {
                return new PdfBookmark(Source as PDFIndirectObject);
            }

            return null;
        }

        /// <summary>
        /// Explicitly converts a PDFBookmark object to a PDFObject reference
        /// </summary>
        /// <param name="Source">The source PDFBookmark object</param>
        /// <returns>A new PDFObject reference or null</returns>
        public static explicit operator PDFObject(PdfBookmark Source)
        {
            if (Source == null) return null;

            return Source.self;
        }
    }
}
