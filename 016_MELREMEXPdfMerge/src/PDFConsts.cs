namespace MELREMEX.PdfMerge
{
    /// <summary>
    /// Keywords written as they are.
    /// </summary>
    internal static class PDFConsts
    {
        public static readonly byte[] NULL = PDFUtils.GetBytes("null");
        public static readonly byte[] TRUE = PDFUtils.GetBytes("true");
        public static readonly byte[] FALSE = PDFUtils.GetBytes("false");
    }
}
