/*
 * Exposes telemetry to COM callers by turning their arrays of property and metric objects into
 * dictionaries and handing them to an ITelemetryTransmitter. The parameterless constructor, which
 * COM creation needs, builds that transmitter from Unity configuration; the other constructor
 * takes one directly. Every TrackEvent overload funnels into the three-argument one, which
 * validates the name and builds the dictionaries, while TrackFormUsage publishes a fixed
 * "Form.Usage" event. Dispose passes straight through to the transmitter.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Unity;
using Microsoft.Practices.Unity.Configuration;

namespace Sollavo.AppInsights.Wrapper
{
	[ComVisible(true)]
	[Guid("17C77BF2-E12D-4CB4-BBC7-EC0448AC5EEF")]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	[ComDefaultInterface(typeof(ITelemetryWrapper))]
	public class TelemetryWrapper : ITelemetryWrapper
	{
		#region Local variables

		private readonly ITelemetryTransmitter _telemetryTransmitter;

		#endregion

		#region Constructor(s)

		public TelemetryWrapper()
		{
			// The container mapping is read from the application's configuration file, so the
			// transmitter type is chosen there rather than in code.
			var container = new UnityContainer().LoadConfiguration();
			_telemetryTransmitter = container.Resolve<ITelemetryTransmitter>();
		}

		/// <summary>
		/// Skips configuration entirely; the given transmitter is used as is, without a null check.
		/// </summary>
		public TelemetryWrapper(ITelemetryTransmitter telemetryTransmitter)
		{
			_telemetryTransmitter = telemetryTransmitter;
		}

		#endregion

		#region Implementation of ITelemetryWrapper

		public void SetContextProperty(ITelemetryProperty telemetryProperty)
		{
			SetContextProperties(new[] { telemetryProperty });
		}

		public void SetContextProperties(ITelemetryProperty[] telemetryProperties)
		{
			// A null array throws here. Each name and value goes to AddContextProperty, so with
			// the adapter an empty name or value throws after earlier entries have already been
			// applied.
			foreach (var property in telemetryProperties)
			{
				_telemetryTransmitter.AddContextProperty(property.Name, property.Value);
			}
		}

		public void TrackFormUsage(string formName, string printName, string parentFormName, int count)
		{
			var properties = new Dictionary<string, string>
			{
				{ "FormName", formName },
				{ "PrintName", printName},
				{ "ParentFormName", parentFormName }
			};

			// The int is widened to a double, so a count of 3 is sent as metric Count = 3.0.
			var metrics = new Dictionary<string, double>
			{
				{ "Count", count }
			};

			_telemetryTransmitter.PublishEvent("Form.Usage", properties, metrics);
		}

		public void TrackEvent(string eventName)
		{
			// The cast picks the intended overload, since a bare null would be ambiguous.
			TrackEvent(eventName, (ITelemetryProperty[])null);
		}

		public void TrackEvent(string eventName, ITelemetryProperty[] properties)
		{
			TrackEvent(eventName, properties, null);
		}


		public void TrackEvent(string eventName, ITelemetryMetric[] metrics)
		{
			TrackEvent(eventName, null, metrics);
		}

		public void TrackEvent(string eventName, ITelemetryProperty[] properties, ITelemetryMetric[] metrics)
		{
			// Names made only of whitespace, such as "  ", are rejected as well, before any
			// dictionary is built.
			if (string.IsNullOrWhiteSpace(eventName))
			{
				throw new System.ArgumentException("Must provide an event name", nameof(eventName));
			}

			Dictionary<string, string> eventProperties = null;
			// A null or empty array yields a null dictionary rather than an empty one, so the
			// transmitter sees the same thing as an omitted argument.
			if (properties != null && properties.Any())
			{
				eventProperties = new Dictionary<string, string>();
				foreach (var property in properties)
				{
					// Indexer assignment means a repeated name keeps its last value, so [A=1, A=2]
					// sends A=2. A null element throws here.
					eventProperties[property.Name] = property.Value;
				}
			}

			Dictionary<string, double> eventMetrics = null;
			if (metrics != null && metrics.Any())
			{
				eventMetrics = new Dictionary<string, double>();
				foreach (var metric in metrics)
				{
					eventMetrics[metric.Name] = metric.Value;
				}
			}

			_telemetryTransmitter.PublishEvent(eventName, eventProperties, eventMetrics);
		}

		public void Dispose()
		{
			// Disposing the wrapper ends the transmitter's lifetime too; with the adapter, this is
			// where pending telemetry is flushed.
			_telemetryTransmitter.Dispose();
		}

		#endregion
	}
}
