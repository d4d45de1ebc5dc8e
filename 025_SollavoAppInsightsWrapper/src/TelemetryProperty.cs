/*
 * Plain COM-creatable property implementation: AutoDispatch lets late-bound clients set Name and
 * Value before passing instances to the wrapper.
 */
using System.Runtime.InteropServices;

namespace Sollavo.AppInsights.Wrapper
{
	[ComVisible(true)]
	[Guid("03D6D1ED-302B-4B31-8FB8-6C1412CC8AC4")]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	[ComDefaultInterface(typeof(ITelemetryProperty))]
	public class TelemetryProperty : ITelemetryProperty
	{
		#region Public properties

		public string Name { get; set; }
		public string Value { get; set; }

		#endregion
	}
}
