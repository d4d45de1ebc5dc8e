namespace MELREMEX.PdfMerge
{
    /// <summary>
    /// A piece of text that a page shows with one text operator.
    /// </summary>
    public sealed class PdfWord
    {
        internal PdfWord(string Text)
        {
            this.Text = Text;
        }

        public string Text { get; private set; }
    }
}
