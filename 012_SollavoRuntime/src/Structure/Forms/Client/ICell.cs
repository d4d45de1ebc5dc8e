namespace Sollavo.Runtime.Structure.Forms.Client
{
    using Calculation.Values;
    using Core;
    using Core.Matrix;
    using Core.Metadata;

    using Sollavo.Core.UniformId;

    /// <summary>
    /// Client view of a calculation cell positioned on a sheet.
    /// </summary>
    public interface ICell : ICellBase, IRuntimeElement
    {
        /// <summary>
        /// Row position relative to the top of the spreadsheet page containing this cell
        /// </summary>
        int Row { get; }

        /// <summary>
        /// Column position relative to the top of the spreadsheet page containing this cell
        /// </summary>
        int Col { get; }

        /// <summary>
        /// Row/Column position relative to the top of the spreadsheet page containing this cell.
        /// Note: validated on load, invalid matrix locations are converted to names.
        /// </summary>
        MatrixPos Pos { get; }

        /// <summary>
        /// Spreadsheet page containing this cell.
        /// </summary>
        ISheet Sheet { get; }
    }
}
