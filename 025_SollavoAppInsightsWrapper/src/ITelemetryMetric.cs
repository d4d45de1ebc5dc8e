/*
 * COM-visible contract pairing a name with a numeric value attached to tracked events.
 */
using System.Runtime.InteropServices;

namespace Sollavo.AppInsights.Wrapper
{
	[ComVisible(true)]
	[Guid("EF65B46F-90A6-4ED8-A220-C823CFF522AD")]
	public interface ITelemetryMetric
	{
		string Name { get; set; }
		double Value { get; set; }
	}
}
