/*
 * Keeps a rectangle as an origin plus a size, and converts it to and from the PDF array of corner
 * coordinates, where the last two numbers are the opposite corner.
 */
using System.Drawing;

namespace MELREMEX.PdfMerge
{
    /// <summary>
    /// A rectangle in page units, stored in the file as the array [left bottom right top].
    /// </summary>
    public sealed class PdfRectangle
    {
        public PdfRectangle(double X, double Y, double Width, double Height)
        {
            this.X = X;
            this.Y = Y;
            this.Width = Width;
            this.Height = Height;
        }

        /// <summary>
        /// Takes the RectangleF's X, Y, Width and Height as they are, with the float values widened
        /// to double.
        /// </summary>
        public PdfRectangle(RectangleF Rectangle)
            : this(Rectangle.X, Rectangle.Y, Rectangle.Width, Rectangle.Height)
        {
        }

        public double X { get; private set; }
        public double Y { get; private set; }
        public double Width { get; private set; }
        public double Height { get; private set; }

        /// <summary>
        /// For example, X=0, Y=0, Width=612 and Height=792 become [0 0 612 792]. A null rectangle
        /// becomes null.
        /// </summary>
        public static implicit operator PDFObject(PdfRectangle Source)
        {
            if (Source == null) return null;

            PDFArray array = new PDFArray();
            array.Add(Source.X);
            array.Add(Source.Y);
            array.Add(Source.X + Source.Width);
            array.Add(Source.Y + Source.Height);
            return array;
        }

        /// <summary>
        /// Null unless the object is an array of four numbers.
        /// </summary>
        public static explicit operator PdfRectangle(PDFObject Source)
        {
            PDFArray array = PDFUtils.SolveIndirection(Source) as PDFArray;
            if (array == null || array.Count != 4) return null;

            // Each element is read as a number, following any indirect reference. For example, [10
            // 20 110 220] gives X=10, Y=20, Width=100 and Height=200.
            double left = (double)array[0], bottom = (double)array[1];
            return new PdfRectangle(left, bottom, (double)array[2] - left, (double)array[3] - bottom);
        }
    }
}
