/*
 * Declares a service that supplies a value selection list for a cell, optionally scoped to a
 * presentation uniform id.
 */
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Values;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public interface ICellValueListServices
    {
        ICellValueSelectionList GetList(ICellBase cell);
        ICellValueSelectionList GetList(ICellBase cell, IUniformId presentationUniformId);
    }
}
