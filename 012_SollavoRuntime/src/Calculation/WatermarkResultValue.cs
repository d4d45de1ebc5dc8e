namespace Sollavo.Runtime.Calculation
{
    /// <summary>
    /// The result of the WATERMARK function (id 500), as a watermark element reads it. WATERMARK
    /// answers not-implemented and nothing builds a watermark element yet, so no value is read as one.
    /// </summary>
    public class WatermarkResultValue
    {
        public string Text { get; }
        public string SheetName { get; }
        public bool ShowOnDisplay { get; }
        public bool ShowOnPrint { get; }
        public double Orientation { get; }
        public bool AutoGrow { get; }
        public bool UseCellFont { get; }

        public static WatermarkResultValue FromRawValue(RawValue rawValue)
        {
            return null;
        }
    }
}
