/*
 * Text paired with span-based formatting: setting Text resizes the span list to the new string's
 * length, and the object serves as its own Formatting view.
 */
using System.Collections.Generic;
using Sollavo.Core.Collections.Spans;
using Sollavo.Runtime.Calculation.Formatting;

namespace Sollavo.Runtime.Presentation.Standard
{
	internal class FormattedText : FormatSpans<TextFormat>, IFormattedText
	{
		public IList<IValueSpan<TextFormat>> Runs { get { return this.InternalSpanList; } }

		public virtual string Text { get { return _text; }
			// SetLength keeps the spans in step with the text length; a null value throws when
			// Length is read.
			set { _text = value; this.SetLength(_text.Length); } }

		private string _text;

		public IFormatSpans<TextFormat> Formatting
		{
			get { return this; }
		}

		public IEnumerable<FormatAction> FormattingActions
		{
			get{return null;}
		}

		internal FormattedText()
		{
			// ApplyFormat(0, 0, ...) makes a span of length 1 at index 0 holding
			// TextFormat.DefaultFormat.
			ApplyFormat(0,0,TextFormat.DefaultFormat);
		}

		readonly IList<IValueSpan<TextFormat>> _spanList = new List<IValueSpan<TextFormat>>();

		protected override IList<IValueSpan<TextFormat>> InternalSpanList
		{
			#region OverridesForInternalList
			get { return _spanList; }
			#endregion
		}
	}
}
