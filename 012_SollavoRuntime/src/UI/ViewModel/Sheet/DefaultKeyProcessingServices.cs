/*
 * Accepts every text for every cell: IsValid returns true without inspecting its arguments.
 */
using Sollavo.Runtime.Calculation.Values;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public class DefaultKeyProcessingServices : IKeyProcessingServices
    {
        public bool IsValid(ICellBase cell, string text)
        {
            return true;
        }
    }
}
