/*
 * Declares the runtime sheet contract that joins a sheet's stored data, its static calculation
 * model and a matrix of live cells. It also exposes named references and streams for cell creation
 * and for value changes within given ranges.
 */
namespace Sollavo.Runtime.Structure.Forms.Active
{
    using System;
    using System.Collections.Generic;
    using Core;
    using Core.Collections;
    using Core.Matrix;
    using Core.Metadata;
    using Core.UniformId;
    using Data;
    using Static;
    using Common;

    /// <summary>
    /// Life cycle owner for <see cref="IActiveMatrixCell"/>
    /// </summary>
    public interface IActiveSheet : IMetadataItemProvider, INavigableChild<IActiveForm, FormKey, string>, INavigableByUniformId, IActiveFormsetElement
    {
        /// <summary>
        /// Redeclared with new, so this name hides any inherited member called Name.
        /// </summary>
        new string Name { get; }

        int Index { get; }

        ISheetData Data { get; }

        IStaticCalcSheet Calcs { get; }

        IMatrix<IActiveMatrixCell> SpreadsheetCells { get; }

        IItemProvider<string, ISheetNamedReference> NamedReferences { get; }

        IObservable<IActiveMatrixCell> ObserveMatrixCellValues(IEnumerable<MatrixRange> ranges);

        int FindOrCreateRowUniqueId(int rowNum);

        IObservable<IActiveMatrixCell> CellCreated { get; }
    }
}
