namespace Sollavo.Core.Collections.Spans
{
    /// <summary>
    /// A run of positions: End is inclusive, so End = Start + Length - 1.
    /// </summary>
    public interface ISpan
    {
        int Start { get; }
        int Length { get; }
        int End { get; }
    }
}
