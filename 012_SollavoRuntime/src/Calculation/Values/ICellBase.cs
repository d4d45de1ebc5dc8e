using Sollavo.Core.UniformId;

namespace Sollavo.Runtime.Calculation.Values
{
    /// <summary>
    /// A cell of the calculation model: an element with an id and a formula.
    /// </summary>
    public interface ICellBase : IRuntimeElement
    {
        IUniformId UniformId { get; }

        string Formula { get; set; }
    }
}
