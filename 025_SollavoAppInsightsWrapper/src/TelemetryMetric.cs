/*
 * Plain COM-creatable metric implementation: AutoDispatch lets late-bound clients set Name and
 * Value before passing instances to TrackEvent.
 */
using System.Runtime.InteropServices;

namespace Sollavo.AppInsights.Wrapper
{
	[ComVisible(true)]
	[Guid("6860FFA2-9BDE-4CD1-9759-AA8B38195140")]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	[ComDefaultInterface(typeof(ITelemetryMetric))]
	public class TelemetryMetric : ITelemetryMetric
	{
		#region Public properties

		public string Name { get; set; }
		public double Value { get; set; }

		#endregion
	}
}
