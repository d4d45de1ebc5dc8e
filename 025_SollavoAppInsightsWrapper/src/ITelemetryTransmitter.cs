/*
 * The wrapper sends telemetry through this abstraction: context properties stay in effect for
 * later events, while each published event carries its own optional properties and metrics.
 */
using System;
using System.Collections.Generic;

namespace Sollavo.AppInsights.Wrapper
{
	public interface ITelemetryTransmitter : IDisposable
	{
		void AddContextProperty(string key, string value);

		void PublishEvent(string eventName, IDictionary<string, string> eventProperties = null, IDictionary<string, double> eventMetrics = null);
	}
}
