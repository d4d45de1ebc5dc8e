using System.Collections.Generic;

namespace Sollavo.Runtime.Calculation.Formatting
{
    /// <summary>
    /// A value as text by its value format, with the actions the format asks for on that text
    /// (null when it asks for none).
    /// </summary>
    public class FormattedValue
    {
        public static readonly FormattedValue Empty = new FormattedValue(string.Empty, null);

        public FormattedValue(string text, IEnumerable<FormatAction> actions)
        {
            Text = text;
            Actions = actions;
        }

        public string Text { get; private set; }

        public IEnumerable<FormatAction> Actions { get; private set; }
    }
}
