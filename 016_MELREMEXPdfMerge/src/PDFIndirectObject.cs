/*
 * Represents a PDF indirect object, identified by an object number and a generation number and
 * wrapping one inner object. Identity comes only from that number pair, so separate instances with
 * equal numbers compare equal and hash alike. Saving writes either a reference or the full object
 * body, depending on whether a caller object is given. Cloning asks the target document for a
 * unique object and then deep-copies the inner object into it.
 */
using System;
using System.Text;
using System.IO;

namespace MELREMEX.PdfMerge
{
    public sealed class PDFIndirectObject : PDFObject
    {
        /*
    * Indirect object is combination of Object ID and Generation Number to address an object.
    * Objects within indirect object normally is written in all IndirectObject
    * syntax, like: 
          objNumber generationNumber obj 
            object definition...
            ...endstream
          endobj

          Indirect objects can be addressed not only PDFIndirectObject class like 5 0 obj, they
          can also addressed by pairs of ids and generation numbers, in this case parser need to 
          create an instance of PDFIndirectObject if it was not created yet, and return it.

          Example of address is: 11 0 R
     */

        private PdfDocument owner;

        private int objectNumber;
        private int generationNumber;
        /// <summary>
        /// Stream position where the body was written; a value above 0 stops the body from being
        /// written again.
        /// </summary>
        private long writtenOffset;

        public PdfDocument Owner
        {
            get { return owner; }
            private set { owner = value; }
        }

        internal long WrittenOffset
        {
            get
            {
                return writtenOffset;
            }
        }
        internal int ObjectNumber
        {
            get
            {
                return objectNumber;
            }
        }
        internal int GenerationNumber
        {
            get
            {
                return generationNumber;
            }
        }

        /// <summary>
        /// Hashes the text 'n g', so equal numbers give equal hashes, as Equals requires.
        /// </summary>
        public override int GetHashCode()
        {
            return (this.ObjectNumber.ToString() + ' ' + this.GenerationNumber.ToString()).GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (!(obj is PDFIndirectObject))
                return false;

            return ((this.ObjectNumber == ((PDFIndirectObject)obj).ObjectNumber)
                && (this.GenerationNumber == ((PDFIndirectObject)obj).GenerationNumber));
        }

        internal PDFIndirectObject()
        {
            writtenOffset = 0;
            objectNumber = 0;
            generationNumber = 0;
        }
        internal PDFIndirectObject(PdfDocument Owner, int ObjectNumber, int GenerationNumber)
        {
            this.owner = Owner;
            this.writtenOffset = 0;
            this.objectNumber = ObjectNumber;
            this.generationNumber = GenerationNumber;
        }
        internal PDFObject InnerPDFObject { get; set; }

        internal override void LoadObjectFromStream(Stream stream, long Position, long Length)
        {
            throw new Exception("Not used for indirect object");
        }

        internal override void SaveObjectToStream(Stream stream, PDFObject Caller)
        {
            SaveObjectToStream(stream, Caller, false);
        }

        /// <summary>
        /// With a caller, as inside an array or dictionary, only a reference is written, for
        /// example '5 0 R'. Without one, the body is written once as '5 0 obj', the inner object
        /// and 'endobj', and its start offset is recorded. The number check runs first, so even
        /// writing a reference needs an object number above 0.
        /// </summary>
        internal void SaveObjectToStream(Stream stream, PDFObject Caller, bool DontWriteIfNotChanged)
        {
            if (this.ObjectNumber <= 0 || this.GenerationNumber < 0)
                throw new Exception("Invalid indirect object, ObjectNumer>0 and GenerationNumber>=0");

            String s;
            if (Caller != null)
            {
                s = ObjectNumber.ToString() + " " + GenerationNumber.ToString() + " R";
                byte[] b1 = PDFUtils.GetBytes(s);
                stream.Write(b1, 0, b1.Length);
            }
            else
            {
                if (InnerPDFObject == null) return;
                if (writtenOffset > 0) return;

                // An unchanged stream object is skipped only when DontWriteIfNotChanged is set.
                if (InnerPDFObject is PDFStream)
                    if (((PDFStream)InnerPDFObject).WasChanged == false)
                        if (DontWriteIfNotChanged == true)
                            return;

                this.writtenOffset = stream.Position;

                string ss = ObjectNumber + " " +
                            GenerationNumber + " obj\n";

                byte[] b = PDFUtils.GetBytes(ss);
                stream.Write(b, 0, b.Length);

                // The inner object receives this object as its caller, so an indirect object
                // sitting directly inside is written as a reference, not as a second body.
                InnerPDFObject.SaveObjectToStream(stream, this);
                
                s = "\nendobj\n";

                b = PDFUtils.GetBytes(s);
                stream.Write(b, 0, b.Length);
            }
        }

        /// <summary>
        /// The inner object is cloned into NewOwner and attached to the object that NewOwner
        /// returns; an object with no inner content gives one that is also empty.
        /// </summary>
        internal override PDFObject Clone(PdfDocument NewOwner)
        {
            PDFIndirectObject iobj = NewOwner.CreateNewUniqueIndirectObject(this);
            if (InnerPDFObject != null)
            {
                iobj.InnerPDFObject = InnerPDFObject.Clone(NewOwner);
            }

            return iobj;
        }

        /// <summary>
        /// The inner object is detached before it is disposed.
        /// </summary>
        internal override void Dispose()
        {
            if (InnerPDFObject != null)
            {
                PDFObject TmpObj = InnerPDFObject;
                InnerPDFObject = null;
                TmpObj.Dispose();
                TmpObj = null;
            }
        }
    }
}
