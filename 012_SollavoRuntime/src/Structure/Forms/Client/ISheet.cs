namespace Sollavo.Runtime.Structure.Forms.Client
{
    using System;
    using System.Collections.Generic;
    using Core;
    using Core.Matrix;
    using Core.Metadata;
    using Core.UniformId;
    using Common;

    /// <summary>
    /// A spreadsheet page that is presented to a form filler.
    /// </summary>
    [ReviewDesign("Rename to ICalcSheet to insure clear understanding that this interface does not contain presentation content")]
    public interface ISheet : INavigableByUniformId, IHasMetadata
    {
        /// <summary>
        ///  Name of the spreadsheet page within the form (not guaranteed to be unique in a formset).
        /// </summary>
        string Name { get; set;}

        /// <summary>
        ///  Version of the spreadsheet page within the form (guaranteed to be unique in a formset).
        /// </summary>
        long Id { get; set; }

        /// <summary>
        /// Collection of cells on this spreadsheet page
        /// </summary>
        IEnumerable<ICell> Cells { get; }

        /// <summary>
        /// Locate and return the cell at position row,col on this spreadsheet page.
        /// </summary>
        ICell Cell(int row, int col);

        /// <summary>
        /// Locate and return a cell at position reference on this spreadsheet page.
        /// </summary>
        ICell Cell(string reference);

        /// <summary>
        /// Return enumeration of filtered cells in this sheet
        /// </summary>
        IEnumerable<ICell> GetCells(Func<ICell, bool> filter);
        
        /// <summary> Form on which this spreadsheet page exists. </summary>
        IForm Form { get; }

        /// <summary>
        /// Looks up a cell by a name local to this sheet.
        /// </summary>
        [ReviewDesign("Runtime: Review and resolve how cells are referenced by name.")]
        ICell GetCellByLocalName(string name);

        /// <summary>
        /// Emits the named cells of this sheet as their values change.
        /// </summary>
        IObservable<ICell> ObserveCellValue(IEnumerable<string> cellNames);
    }
}
