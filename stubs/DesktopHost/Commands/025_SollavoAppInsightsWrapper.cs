using System;
using System.IO;
using System.Linq;
using Sollavo.AppInsights.Wrapper;

namespace DesktopHost
{
    public static class AppInsightsCommands
    {
        /// <summary>Telemetry usage.txt: context(s), form and event lines, sent through a TelemetryWrapper made as COM makes it.</summary>
        public static int Telemetry(string[] args)
        {
            using (ITelemetryWrapper wrapper = new TelemetryWrapper())
            {
                foreach (var line in File.ReadAllLines(args[0]).Where(l => l.Length > 0 && !l.StartsWith("#")))
                {
                    var kind = line.Split(' ')[0];
                    var rest = line.Substring(kind.Length).Trim();
                    switch (kind)
                    {
                        case "context":
                            var pair = rest.Split(new[] { '=' }, 2);
                            wrapper.SetContextProperty(new TelemetryProperty { Name = pair[0], Value = pair[1] });
                            break;
                        case "contexts":
                            wrapper.SetContextProperties(rest.Split(' ').Select(w => w.Split(new[] { '=' }, 2))
                                .Select(p => (ITelemetryProperty)new TelemetryProperty { Name = p[0], Value = p[1] }).ToArray());
                            break;
                        case "form":
                            var form = rest.Split('|');
                            wrapper.TrackFormUsage(form[0], form[1], form[2], int.Parse(form[3]));
                            break;
                        case "event":
                            var words = rest.Split(' ');
                            var properties = words.Skip(1).Where(w => w.Contains("=")).Select(w => w.Split('='))
                                .Select(p => (ITelemetryProperty)new TelemetryProperty { Name = p[0], Value = p[1] }).ToArray();
                            var metrics = words.Skip(1).Where(w => w.Contains("#")).Select(w => w.Split('#'))
                                .Select(m => (ITelemetryMetric)new TelemetryMetric { Name = m[0], Value = double.Parse(m[1]) }).ToArray();
                            wrapper.TrackEvent(words[0], properties, metrics);
                            break;
                    }
                    Console.WriteLine("sent: " + line);
                }
            }
            Console.WriteLine("flushed");
            return 0;
        }
    }
}
