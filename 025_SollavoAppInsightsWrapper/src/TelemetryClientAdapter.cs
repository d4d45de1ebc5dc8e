/*
 * Sends telemetry through an Application Insights TelemetryClient. The constructor stamps each
 * adapter instance with a fresh session id and the OS version, so every event from that instance
 * shares them. Context properties added later are attached to each following event. Dispose
 * flushes once and then blocks briefly.
 */
using Microsoft.ApplicationInsights;
using System;
using System.Collections.Generic;

namespace Sollavo.AppInsights.Wrapper
{
	public class TelemetryClientAdapter : ITelemetryTransmitter
	{
		#region Local variables

		private TelemetryClient _telemetryClient;
		#endregion


		#region Constructor(s)

		public TelemetryClientAdapter()
		{
			_telemetryClient = new TelemetryClient();
			// A new GUID per instance means events from separate adapters land in separate
			// sessions.
			_telemetryClient.Context.Session.Id = Guid.NewGuid().ToString();
			_telemetryClient.Context.Device.OperatingSystem = Environment.OSVersion.ToString();
		}

		#endregion

		#region Implementation of ITelemetryTransmitter

		public void AddContextProperty(string name, string value)
		{
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentException("name is null or empty.", nameof(name));
			}

			if (string.IsNullOrEmpty(value))
			{
				throw new ArgumentException("value is null or empty.", nameof(value));
			}

			// Indexer assignment, so setting an existing name replaces its value rather than
			// throwing.
			_telemetryClient.Context.Properties[name] = value;
		}


		public void PublishEvent(string eventName, IDictionary<string, string> eventProperties = null, IDictionary<string, double> eventMetrics = null)
		{
			_telemetryClient.TrackEvent(eventName, eventProperties, eventMetrics);
		}
		#endregion

		#region IDisposable Support

		protected virtual void Dispose(bool disposing)
		{
			// This guard makes repeat Dispose calls do nothing, so the flush and pause happen at
			// most once.
			if (!disposedValue)
			{
				if (disposing)
				{
					_telemetryClient.Flush();
					// The one-second pause holds the caller after the flush so that sending has
					// time to proceed before disposal returns.
					System.Threading.Thread.Sleep(1000);
				}
				disposedValue = true;
			}
		}

		private bool disposedValue;

		public void Dispose()
		{
			// Do not change this code. Put cleanup code in Dispose(bool disposing) above.
			Dispose(true);
		}

		#endregion
	}
}
