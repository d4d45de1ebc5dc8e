using System.Collections.Generic;
using System.Linq;
using Neodynamic.SDK.Barcode;
using Sollavo.Core.Values;
using Sollavo.Core.Values.Proxy;

namespace Sollavo.Runtime.Calculation
{
    /// <summary>
    /// The result of the BARCODE function: an app-defined value tagged with the function's id
    /// (393) that holds the arguments as given: code, sheet name, then optionally whether the code
    /// is shown under the bars, the orientation in degrees and whether the barcode grows with its
    /// range. The barcode is always PDF417.
    /// </summary>
    public class BarcodeResultValue
    {
        public const int AppTypeNum = 393;

        public string Code { get; private set; }
        public string SheetName { get; private set; }
        public bool DisplayCode { get; private set; }
        public double Orientation { get; private set; }
        public bool AutoGrow { get; private set; }
        public Symbology Format { get; private set; }

        /// <summary>
        /// Null when the value is not a barcode result (another app type, or fewer than two
        /// arguments).
        /// </summary>
        public static BarcodeResultValue FromRawValue(RawValue rawValue)
        {
            var appDefined = rawValue.ActualValue<AppDefinedValue<RawValue>>();
            if (appDefined.AppTypeNum != AppTypeNum) return null;
            List<RawValue> args = appDefined.Value.ActualValue<IEnumerable<RawValue>>().ToList();
            if (args.Count < 2) return null;
            return new BarcodeResultValue
            {
                Code = args[0].ActualValue<string>(),
                SheetName = args[1].ActualValue<string>(),
                DisplayCode = args.Count > 2 && args[2].ActualValue<bool>(),
                Orientation = args.Count > 3 ? args[3].ActualValue<double>() : 0,
                AutoGrow = args.Count > 4 && args[4].ActualValue<bool>(),
                Format = Symbology.PDF417,
            };
        }
    }
}
