/*
 * Binds a uniform id to a cell found through the calc model adaptor, optionally narrowed to one
 * record of a table value. Update in the base class calls Resolve, which stores the resolved id
 * and backing cell. BoundElement then reads from that stored cell.
 */
namespace Sollavo.Runtime.Presentation;

using Calculation.Values;
using Calculation.Values.Tables;
using Core.UniformId;

public class CellBinding : ElementBinding, ICellBinding
{
    private readonly ICalcModelAdaptor _calcModelAdaptor;

    public CellBinding(IUniformId bindingId, ICalcModelAdaptor calcModelAdaptor)
        : base(bindingId)
    {
        _calcModelAdaptor = calcModelAdaptor;
    }

    #region Overrides of ElementBinding

    public override IRuntimeElement BoundElement
    {
        get
        {
            if (BoundCell == null)
            {
                return null;
            }

            // A positive RecordNumber picks that row, column 1, of a table value; 3 on a 2-row
            // table gives null. Non-table values and record numbers of zero or below return the
            // cell itself.
            if (RecordNumber > 0)
            {
                var runtimeValue = BoundCell.Value;
                if (runtimeValue.IsTable)
                {
                    var table = runtimeValue.AsTable;
                    if (RecordNumber > table.NumRows)
                    {
                        return null;
                    }
                    return table.GetElement(RecordNumber, 1);
                }
            }

            return BoundCell;
        }
    }

    #endregion

    public ICellBase BoundCell { get; private set; }

    public int RecordNumber { get; set; }

    protected override void Clear()
    {
        ResolvedBindingId = null;

        BoundCell = null;
    }

    protected override void Resolve()
    {
        // The adaptor returns the resolved id and hands back the cell through its out parameter,
        // so both are replaced together.
        ResolvedBindingId = _calcModelAdaptor.ResolveBackingCell(BindingId, out var cell);
        BoundCell         = cell;
    }
}
