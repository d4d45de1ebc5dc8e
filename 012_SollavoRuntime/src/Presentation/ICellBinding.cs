using Sollavo.Runtime.Calculation.Values;

namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// A binding to a model cell; with a record number it binds to that record of a table-valued
    /// cell.
    /// </summary>
    public interface ICellBinding : IElementBinding
    {
        ICellBase BoundCell { get; }

        int RecordNumber { get; set; }
    }
}
