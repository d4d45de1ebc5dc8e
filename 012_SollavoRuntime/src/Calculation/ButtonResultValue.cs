using Sollavo.Core.Layout;
using Sollavo.Core.UniformId;

namespace Sollavo.Runtime.Calculation
{
    /// <summary>
    /// The result of the BUTTON function (id 430), as a button element reads it. BUTTON answers
    /// not-implemented, so no value is read as one and a bound button keeps its cell's layout.
    /// </summary>
    public class ButtonResultValue
    {
        public string Label { get; }
        public bool IsEnabled { get; }
        public bool IsMacroButton { get; }
        public IUniformId TargetId { get; }
        public RawValue Value { get; }
        public Dimension XOffset { get; }
        public Dimension YOffset { get; }
        public Dimension Width { get; }
        public Dimension Height { get; }

        public static ButtonResultValue FromRawValue(RawValue rawValue)
        {
            return null;
        }
    }
}
