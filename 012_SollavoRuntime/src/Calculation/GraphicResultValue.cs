using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Calculation
{
    /// <summary>
    /// The result of the GRAPHIC function (id 517), as a graphic element reads it. GRAPHIC answers
    /// not-implemented, so no value is read as one and a bound graphic shows no image.
    /// </summary>
    public class GraphicResultValue
    {
        public bool IsEnabled { get; }
        public bool PreserveAspect { get; }
        public ImageValue Value { get; }
        public Dimension XOffset { get; }
        public Dimension YOffset { get; }
        public Dimension Width { get; }
        public Dimension Height { get; }

        public static GraphicResultValue FromRawValue(RawValue rawValue)
        {
            return null;
        }

        /// <summary>
        /// The encoded picture.
        /// </summary>
        public class ImageValue
        {
            public byte[] Data { get; }
        }
    }
}
