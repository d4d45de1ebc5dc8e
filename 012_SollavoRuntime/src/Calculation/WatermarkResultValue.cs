using System.Collections.Generic;
using System.Linq;
using Sollavo.Core.Values;
using Sollavo.Core.Values.Proxy;

namespace Sollavo.Runtime.Calculation
{
    /// <summary>
    /// The result of the WATERMARK function: an app-defined value tagged with the function's id
    /// (500) that holds the arguments as given: the text, then optionally the sheet name, whether
    /// it shows on the screen and in print (both by default), the orientation in degrees, whether
    /// it grows with its range and whether it takes the cell's font.
    /// </summary>
    public class WatermarkResultValue
    {
        public const int AppTypeNum = 500;

        public string Text { get; private set; }
        public string SheetName { get; private set; }
        public bool ShowOnDisplay { get; private set; }
        public bool ShowOnPrint { get; private set; }
        public double Orientation { get; private set; }
        public bool AutoGrow { get; private set; }
        public bool UseCellFont { get; private set; }

        /// <summary>
        /// Null when the value is not a watermark result (another app type, or no argument).
        /// </summary>
        public static WatermarkResultValue FromRawValue(RawValue rawValue)
        {
            var appDefined = rawValue.ActualValue<AppDefinedValue<RawValue>>();
            if (appDefined.AppTypeNum != AppTypeNum) return null;
            List<RawValue> args = appDefined.Value.ActualValue<IEnumerable<RawValue>>().ToList();
            if (args.Count < 1) return null;
            return new WatermarkResultValue
            {
                Text = args[0].ActualValue<string>(),
                SheetName = args.Count > 1 ? args[1].ActualValue<string>() : string.Empty,
                ShowOnDisplay = args.Count <= 2 || args[2].ActualValue<bool>(),
                ShowOnPrint = args.Count <= 3 || args[3].ActualValue<bool>(),
                Orientation = args.Count > 4 ? args[4].ActualValue<double>() : 0,
                AutoGrow = args.Count > 5 && args[5].ActualValue<bool>(),
                UseCellFont = args.Count > 6 && args[6].ActualValue<bool>(),
            };
        }
    }
}
