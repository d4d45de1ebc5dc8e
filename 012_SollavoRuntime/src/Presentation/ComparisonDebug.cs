namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// Switch the presentation comparers turn off around comparisons made only to sort or to merge
    /// spans, and back on around the comparisons that decide equality.
    /// </summary>
    public static class ComparisonDebug
    {
        public static bool Enabled { get; set; } = true;
    }
}
