/*
 * COM-exposed surface that late-bound callers use to set context properties and record named
 * events, with arrays of property and metric objects taking the place of dictionaries. Dispose is
 * declared here as well as inherited from IDisposable, making it a member of this interface
 * itself.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.AppInsights.Wrapper
{
	[ComVisible(true)]
	[Guid("D9E4C3F6-623E-4C4D-97AB-393DCFDCCAAD")]
	public interface ITelemetryWrapper : IDisposable
	{
		void SetContextProperty(ITelemetryProperty property);
		void SetContextProperties(ITelemetryProperty[] properties);
		void TrackFormUsage(string formName, string printName, string parentFormName, int count);
		void TrackEvent(string eventName);
		void TrackEvent(string eventName, ITelemetryProperty[] properties);
		void TrackEvent(string eventName, ITelemetryMetric[] metrics);
		void TrackEvent(string eventName, ITelemetryProperty[] properties, ITelemetryMetric[] metrics);
		void Dispose();
	}
}
