/*
 * A data-contract pair of a numeric format id and a format string; new instances start with id 0
 * and an empty value.
 */
using System.Runtime.Serialization;

namespace Sollavo.Runtime.Structure.Forms.Client
{
	[DataContract]
	public class FormatInfo
	{
		/// <summary>
		/// Shared instance with settable properties, so any change to it is seen by every user of
		/// Default.
		/// </summary>
		public static readonly FormatInfo Default = new FormatInfo();

		public FormatInfo()
		{
			Id = 0;
			Value = string.Empty;
		}

		[DataMember(Order = 1)]
		public int Id { get; set; }

		[DataMember(Order = 2)]
		public string Value { get; set; }
	}
}
