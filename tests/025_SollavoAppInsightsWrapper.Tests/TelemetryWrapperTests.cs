/*
 * Tests TelemetryWrapper in two setups. In one, the default constructor sends to a local
 * IngestionServer whose port is read from ApplicationInsights.config. In the other, an injected
 * transmitter records each published event. The tests show form usage and events carrying context
 * properties, property and metric arrays turned into dictionaries, and blank names or valueless
 * context properties refused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Sollavo.AppInsights.Wrapper;
using TelemetryIngestion;
using Xunit;

namespace SollavoAppInsightsWrapper.Tests
{
    public class TelemetryWrapperTests
    {
        /// <summary>
        /// Records each PublishEvent call in order as a tuple of name, properties and metrics, and
        /// ignores context properties.
        /// </summary>
        sealed class RecordingTransmitter : ITelemetryTransmitter
        {
            public readonly List<Tuple<string, IDictionary<string, string>, IDictionary<string, double>>> Events = new List<Tuple<string, IDictionary<string, string>, IDictionary<string, double>>>();
            public void AddContextProperty(string key, string value) { }
            public void PublishEvent(string eventName, IDictionary<string, string> eventProperties = null, IDictionary<string, double> eventMetrics = null)
                => Events.Add(Tuple.Create(eventName, eventProperties, eventMetrics));
            public void Dispose() { }
        }

        static int IngestionPort()
        {
            var config = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ApplicationInsights.config"));
            // The element is matched by LocalName so the config file's XML namespace does not need
            // to be given.
            var connection = config.Root.Elements().Single(e => e.Name.LocalName == "ConnectionString").Value;
            return int.Parse(Regex.Match(connection, @"IngestionEndpoint=http://127\.0\.0\.1:(\d+)/").Groups[1].Value);
        }

        [Fact]
        public void ConfiguredWrapperSendsFormUsageAndEventsWithContextToIngestion()
        {
            using (var ingestion = new IngestionServer(IngestionPort()))
            {
                using (ITelemetryWrapper wrapper = new TelemetryWrapper())
                {
                    wrapper.SetContextProperty(new TelemetryProperty { Name = "Product", Value = "Test" });
                    wrapper.TrackFormUsage("F1040", "Form 1040", "Main", 2);
                    wrapper.TrackEvent("Return.Opened", new ITelemetryProperty[] { new TelemetryProperty { Name = "Year", Value = "2024" } },
                        new ITelemetryMetric[] { new TelemetryMetric { Name = "Seconds", Value = 1.5 } });
                }

                // Items are read only after the wrapper's using block ends, and by then both sent
                // items are expected at the server.
                var items = ingestion.Items;
                Assert.Equal(2, items.Count);
                // TrackFormUsage sends an event named Form.Usage that carries the form name as a
                // property and the count as a metric. The Product context property set earlier is
                // attached to it.
                Assert.Contains("\"name\":\"Form.Usage\"", items[0]);
                Assert.Contains("\"FormName\":\"F1040\"", items[0]);
                Assert.Contains("\"Count\":2", items[0]);
                Assert.Contains("\"Product\":\"Test\"", items[0]);
                Assert.Contains("\"name\":\"Return.Opened\"", items[1]);
                Assert.Contains("\"Year\":\"2024\"", items[1]);
                Assert.Contains("\"Seconds\":1.5", items[1]);
            }
        }

        [Fact]
        public void EventsSendEmptyArraysAsNullAndKeepTheLastOfRepeatedNames()
        {
            var transmitter = new RecordingTransmitter();
            var wrapper = new TelemetryWrapper(transmitter);
            // Empty arrays reach the transmitter as null dictionaries, not empty ones.
            wrapper.TrackEvent("A", new ITelemetryProperty[0], new ITelemetryMetric[0]);
            // This overload takes only metrics, so properties are null. The name "N" appears
            // twice, and the later value, 3, replaces the first.
            wrapper.TrackEvent("B", new ITelemetryMetric[] { new TelemetryMetric { Name = "N", Value = 1 }, new TelemetryMetric { Name = "N", Value = 3 } });

            Assert.Null(transmitter.Events[0].Item2);
            Assert.Null(transmitter.Events[0].Item3);
            Assert.Null(transmitter.Events[1].Item2);
            Assert.Equal(3, transmitter.Events[1].Item3["N"]);
        }

        [Fact]
        public void BlankEventNamesAndContextPropertiesWithoutValueAreRefused()
        {
            var wrapper = new TelemetryWrapper(new RecordingTransmitter());
            // A whitespace-only name counts as blank.
            Assert.Throws<ArgumentException>(() => wrapper.TrackEvent(" "));
            using (var adapter = new TelemetryClientAdapter())
                Assert.Throws<ArgumentException>(() => new TelemetryWrapper(adapter).SetContextProperty(new TelemetryProperty { Name = "Product" }));
        }
    }
}
