/*
 * Exposes one FormattedValue as a single stretch of text that carries one fixed TextFormat. The
 * same object serves as the text, as its own span collection and as the one span inside it, so
 * every format query returns the format given at construction. The text and its format actions
 * come from the wrapped value, and every call that would edit text or formatting throws.
 */
namespace Sollavo.Runtime.Presentation.Layout
{
    using System;
    using System.Collections.Generic;
    using System.Reactive.Linq;

    using Sollavo.Core.Collections.Spans;
    using Sollavo.Runtime.Calculation.Formatting;

    public class FormattedValueAdapter : IFormattedText, IFormatSpans<TextFormat>, IValueSpan<TextFormat>
    {
        private FormattedValue _formattedValue;

        private readonly TextFormat _format;

        public FormattedValueAdapter(FormattedValue text, TextFormat format)
        {
            _formattedValue = text;
            _format = format;
        }

        public string Text
        {
            get => _formattedValue.Text;
            set => throw new NotImplementedException();
        }

        /// <summary>
        /// Returns this object, so callers that walk the formatting reach the span members below.
        /// </summary>
        public IFormatSpans<TextFormat> Formatting => this;

        public IEnumerable<FormatAction> FormattingActions => _formattedValue.Actions;

        int ISpans<TextFormat>.Start => 0;

        int ISpan.Length => _formattedValue.Text.Length;

        /// <summary>
        /// End is inclusive, so "abc" (length 3) gives Start 0 and End 2. Empty text gives End -1.
        /// </summary>
        int ISpan.End => (_formattedValue.Text.Length - 1);

        int ISpan.Start => 0;

        int ISpans<TextFormat>.End => (_formattedValue.Text.Length - 1);

        int ISpans<TextFormat>.SpanCount => 1;

        /// <summary>
        /// Yields exactly one span, this object, to match SpanCount of 1.
        /// </summary>
        IEnumerable<IValueSpan<TextFormat>> ISpans<TextFormat>.Spans
        {
            get
            {
                yield return this;
            }
        }

        void ISpans<TextFormat>.SetSpan(int start, int length, TextFormat value)
        {
            throw new NotImplementedException();
        }

        void IFormatSpans<TextFormat>.ApplyFormat(int start, int end, TextFormat format)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The start and end arguments are ignored, because the whole text has one format.
        /// </summary>
        TextFormat IFormatSpans<TextFormat>.GetCombinedFormat(int start, int end)
        {
            return _format;
        }

        IEnumerable<TextFormat> IFormatSpans<TextFormat>.GetFormats(int start, int end)
        {
            yield return _format;
        }

        void ISpans<TextFormat>.Clear()
        {
            throw new NotImplementedException();
        }

        TextFormat IValueSpan<TextFormat>.Value => _format;
    }
}
