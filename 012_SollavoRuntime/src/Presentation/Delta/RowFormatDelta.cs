/*
 * Serializable partial row format with optional height and hidden flag, both empty at first.
 * ToRowFormat resolves it against RowFormat.Default, as ColFormatDelta does for columns.
 */
using System.Runtime.Serialization;
using Sollavo.Core;
using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Presentation.Delta
{
	[DataContract]
	public class RowFormatDelta
	{
		public RowFormatDelta()
		{
			Height = Optional<Dimension>.Empty;
			Hidden = Optional<bool>.Empty;
		}

		[DataMember(Order = 1)]
		public Optional<Dimension> Height { get; set; }

		[DataMember(Order = 2)]
		public Optional<bool> Hidden { get; set; }

		public RowFormat ToRowFormat()
		{
			return RowFormat.Default.Apply(this);
		}
	}
}
