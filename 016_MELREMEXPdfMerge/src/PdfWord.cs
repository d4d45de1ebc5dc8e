namespace MELREMEX.PdfMerge
{
    /// <summary>
    /// A piece of text that a page shows with one text operator, and where it starts, in pixels
    /// from the page's top left corner at the resolution asked for.
    /// </summary>
    public sealed class PdfWord
    {
        internal PdfWord(string Text, double X, double Y)
        {
            this.Text = Text;
            this.X = X;
            this.Y = Y;
        }

        public string Text { get; private set; }
        public double X { get; private set; }
        public double Y { get; private set; }
    }
}
