/*
 * Serializable span entry pairing a value with Start, Length and End, each stored on its own, so
 * whoever fills it sets all three.
 */
using System.Runtime.Serialization;

namespace Sollavo.Runtime.Presentation.Delta
{
	[DataContract]
	public class SpanDelta<T>
	{
		[DataMember(Order = 1)]
		public int Start { get; set; }

		[DataMember(Order = 2)]
		public int Length { get; set; }

		[DataMember(Order = 3)]
		public int End { get; set; }

		[DataMember(Order = 4)]
		public T Value { get; set; }
	}
}
