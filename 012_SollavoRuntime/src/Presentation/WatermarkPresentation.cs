/*
 * Pairs a bound item's uniform id with a text format, both freely settable.
 */
using Sollavo.Core.UniformId;

namespace Sollavo.Runtime.Presentation
{
    public class WatermarkPresentation
    {
        public IUniformId BoundItem { get; set; }
        public TextFormat TextFormat { get; set; }
    }
}
