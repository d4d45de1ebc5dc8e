/*
 * Serializable partial column format whose Width and Hidden may each be left unset. ToColFormat
 * resolves it against ColFormat.Default, and the With methods set one field fluently, turning a
 * null argument into an Optional null rather than leaving the field empty.
 */
using System.Runtime.Serialization;
using Sollavo.Core;
using Sollavo.Core.Layout;
using Sollavo.Runtime.Presentation.Standard;

namespace Sollavo.Runtime.Presentation.Delta
{
	[DataContract]
	public class ColFormatDelta
	{
		public ColFormatDelta()
		{
			Empty();
		}

		[DataMember(Order = 1)]
		public Optional<Dimension> Width { get; set; }

		[DataMember(Order = 2)]
		public Optional<bool> Hidden { get; set; }

		public ColFormatDelta Empty()
		{
			Width = Optional<Dimension>.Empty;
			Hidden = Optional<bool>.Empty;
			return this;
		}

		public ColFormat ToColFormat()
		{
			// Unset fields get DefaultWidth and not hidden through ColFormat.Apply.
			return ColFormat.Default.Apply(this);
		}

		public ColFormatDelta WithWidth(Dimension? width)
		{
			Width = width != null
				? Optional.Create(width.Value)
				: Optional.CreateNull<Dimension>();
			return this;
		}

		public ColFormatDelta WithHidden(bool? hidden)
		{
			Hidden = (hidden != null) ? Optional.Create(hidden.Value) : Optional.CreateNull<bool>();
			return this;
		}
	}
}
