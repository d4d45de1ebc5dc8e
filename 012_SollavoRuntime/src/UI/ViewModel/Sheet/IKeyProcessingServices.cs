/*
 * Declares a check of whether typed text is acceptable for a given cell.
 */
using Sollavo.Runtime.Calculation.Values;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public interface IKeyProcessingServices
    {
        bool IsValid(ICellBase cell, string text);
    }
}
