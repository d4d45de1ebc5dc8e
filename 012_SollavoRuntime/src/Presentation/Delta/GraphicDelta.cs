/*
 * Serializable base delta for drawn graphics, carrying only an optional graphic type.
 */
using System.Runtime.Serialization;
using Sollavo.Core;

namespace Sollavo.Runtime.Presentation.Delta
{
	[DataContract]
	public class GraphicDelta
	{
		public GraphicDelta()
		{
			GraphicType = Optional<GraphicType>.Empty;
		}

		[DataMember(Order = 1)]
		public Optional<GraphicType> GraphicType { get; set; }
	}
}
