using System;
using System.Collections.Generic;
using Sollavo.Core.Collections.Spans;
using Sollavo.Runtime.Calculation.Formatting;

namespace Sollavo.Runtime.Presentation.Layout
{
    /// <summary>
    /// Readonly adapter that wraps a string with a single <see cref="TextFormat" />, returning it as when 
    /// <see cref="IFormatSpans{TextFormat}.GetFormats" /> and <see cref="IFormatSpans{TextFormat}.GetCombinedFormat" />
    /// are called.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Use this adapter to pass formatted text when no static or dynamic formatting
    /// is defined.
    /// </para>
    /// </remarks>
    public class FormattedTextAdapter : IFormattedText, IFormatSpans<TextFormat>, IValueSpan<TextFormat>
    {
        private string _text;
        private readonly TextFormat _format;

        /// <summary>
        /// Initializes a new instance of the <see cref="FormattedTextAdapter" /> class.
        /// </summary>
        /// <param name="text">The text under the format</param>
        /// <param name="format">The text format</param>
        public FormattedTextAdapter(string text, TextFormat format)
        {
            _text = text;
            _format = format;
        }

        /// <summary>
        /// Gets or sets the text to adapt.
        /// </summary>
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// Gets the formatting information.
        /// </summary>
        /// <value>Returns this instance - this is allowed since this class implements 
        /// the formatting interface.</value>
        public IFormatSpans<TextFormat> Formatting
        {
            get { return this; }
        }

        /// <summary>
        /// The whole text is one span of one format: Start is 0 and End is inclusive, so End is
        /// Length - 1. For "abc" that gives Start 0, End 2, Length 3.
        /// </summary>
        int ISpans<TextFormat>.Start
        {
            get { return 0; }
        }

        int ISpan.Length
        {
            // Reads _text directly, so a null text throws here and in both End getters.
            get { return _text.Length; }
        }

        int ISpan.End
        {
            // For empty text End is -1, which is one below Start.
            get { return _text.Length - 1; }
        }

        int ISpan.Start
        {
            get { return 0; }
        }

        int ISpans<TextFormat>.End
        {
            get { return _text.Length - 1; }
        }

        int ISpans<TextFormat>.SpanCount
        {
            get { return 1; }
        }

        IEnumerable<IValueSpan<TextFormat>> ISpans<TextFormat>.Spans
        {
            // Yields the adapter itself as the single span, and IValueSpan.Value hands back the
            // one format.
            get { yield return this; }
        }

        /// <summary>
        /// The adapter is read-only, so every mutating member throws NotSupportedException.
        /// </summary>
        void ISpans<TextFormat>.SetSpan(int start, int length, TextFormat value)
        {
            throw new NotSupportedException();
        }

        void IFormatSpans<TextFormat>.ApplyFormat(int start, int end, TextFormat format)
        {
            throw new NotSupportedException();
        }

        TextFormat IFormatSpans<TextFormat>.GetCombinedFormat(int start, int end)
        {
            // The range arguments are ignored, so any start and end, including ones outside the
            // text, get the same single format.
            return _format;
        }

        IEnumerable<TextFormat> IFormatSpans<TextFormat>.GetFormats(int start, int end)
        {
            yield return _format;
        }

        void ISpans<TextFormat>.Clear()
        {
            throw new NotSupportedException();
        }

        TextFormat IValueSpan<TextFormat>.Value
        {
            get { return _format; }
        }

        /// <summary>
        /// Returns null, not an empty sequence, so callers must check for null before they
        /// enumerate.
        /// </summary>
        public IEnumerable<FormatAction> FormattingActions
        {
            get { return null; }
        }
    }
}
