/*
 * COM-visible contract pairing a name with a text value, used for event and context properties.
 */
using System.Runtime.InteropServices;

namespace Sollavo.AppInsights.Wrapper
{
	[ComVisible(true)]
	[Guid("6C7B6E71-24E0-4125-A009-595446B735C3")]
	public interface ITelemetryProperty
	{
		string Name { get; set; }
		string Value { get; set; }
	}
}
