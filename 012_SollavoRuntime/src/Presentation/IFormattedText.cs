using System.Collections.Generic;
using Sollavo.Runtime.Calculation.Formatting;

namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// A text with its text-format runs and the format actions that go with it.
    /// </summary>
    public interface IFormattedText
    {
        string Text { get; set; }

        IFormatSpans<TextFormat> Formatting { get; }

        IEnumerable<FormatAction> FormattingActions { get; }
    }
}
