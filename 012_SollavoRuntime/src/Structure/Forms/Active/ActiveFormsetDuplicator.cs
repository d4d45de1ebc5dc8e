/*
 * Copies an active formset into a host by walking down the tree: formset, then forms, then sheets,
 * then cells. At each level the destination item is fetched from the destination by the source's
 * key through GetItem with true, and is then filled from the source. For each cell, the calculated
 * and entered values are rebuilt, and the formula is replayed into a new builder through a
 * visitor. Values are copied recursively by type. References are recreated through the
 * destination's reference creator. Arrays are looked up in the destination by uniform id, or are
 * created there under their parent container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Core.Values;
using Sollavo.Runtime.Calculation.Formulas;
using Sollavo.Runtime.Calculation.Formulas.Active;
using Sollavo.Runtime.Calculation.Formulas.Static;
using Sollavo.Runtime.Calculation.Reference;
using Sollavo.Runtime.Calculation.ValueArray;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Static;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Structure.Forms.Active
{
    public partial class ActiveFormsetDuplicator
    {
        /// <summary>
        /// Items already in the destination that the source lacks are left in place, since this
        /// code only adds or overwrites.
        /// </summary>
        public IActiveFormset DuplicateFormset(IActiveFormset source, IFormsetHost destination)
        {
            IActiveFormset rv = destination.Formsets.GetItem(source.Name, true);
            DuplicateFormsetContents(source, rv);
            return rv;
        }

        private void DuplicateFormsetContents(IActiveFormset source, IActiveFormset dest)
        {
            foreach (var sourceForm in source.Forms.Items)
            {
                DuplicateForm(sourceForm, dest);
            }
        }

        private IActiveForm DuplicateForm(IActiveForm source, IActiveFormset dest)
        {
            // Forms are matched by their Id, while formsets and sheets are matched by Name.
            IActiveForm rv = dest.Forms.GetItem(source.Id, true);
            DuplicateFormContents(dest.ReferenceCreator, source, rv);
            return rv;
        }

        private void DuplicateFormContents(IReferenceCreator destRefCreator, IActiveForm source, IActiveForm dest)
        {
            foreach (var sourceSheet in source.Sheets.Items)
            {
                DuplicateSheet(destRefCreator, sourceSheet, dest);
            }
        }

        private IActiveSheet DuplicateSheet(IReferenceCreator destRefCreator, IActiveSheet source, IActiveForm dest)
        {
            // The destination sheet is found by the source sheet's name, and its cells are then
            // filled from the source sheet.
            IActiveSheet rv = dest.Sheets.GetItem(source.Name, true);
            DuplicateSheetContents(destRefCreator, source, rv);
            return rv;
        }

        private void DuplicateSheetContents(IReferenceCreator destRefCreator, IActiveSheet source, IActiveSheet dest)
        {
            // CopyFrom calls the lambda once per copied cell, passing the position, the newly made
            // destination cell and the source cell. The lambda fills the destination cell in
            // place.
            dest.SpreadsheetCells.CopyFrom(source.SpreadsheetCells, true, (pos, newlyMadeDestCell, sourceCell) => MakeOnlyCellCopyFunc(destRefCreator, pos, newlyMadeDestCell, sourceCell));
        }

        private IActiveMatrixCell MakeOnlyCellCopyFunc(IReferenceCreator destRefCreator, MatrixPos position, IActiveMatrixCell newlyMadeDestCell, IActiveMatrixCell source)
        {
            // The destination cell is already made when this runs, so its contents are written
            // directly and null is returned.
            DuplicateCellContents(destRefCreator, source, newlyMadeDestCell);
            return null;
        }

        private void DuplicateCellContents(IReferenceCreator destRefCreator, IActiveCell source, IActiveCell dest)
        {
            // The cells themselves are passed as both navigators and value slots, so any reference
            // or array inside a value is resolved against the source cell's and destination cell's
            // uniform ids.
            DuplicateValueSlot(source, dest, destRefCreator, source, dest);
            // The formula is read from the source's static formula slot and written to the
            // destination's active formula slot.
            DuplicateFormulaSlot(source, dest, destRefCreator, source.StaticFormulaSlot, dest.FormulaSlot);
        }

        private void DuplicateValueSlot(INavigableByUniformId sourceNavigator, INavigableByUniformId destNavigator, IReferenceCreator destRefCreator, IValueSlot source, IValueSlot dest)
        {
            // Both the calculated value and the entered value are carried over: the source's
            // EnteredValue becomes the destination's Value.
            dest.CalculatedValue = DuplicateValue(sourceNavigator, destNavigator, destRefCreator,source.CalculatedValue);
            dest.Value = DuplicateValue(sourceNavigator, destNavigator, destRefCreator, source.EnteredValue);
        }

        private static void DuplicateFormulaSlot(INavigableByUniformId sourceNavigator, INavigableByUniformId destNavigator, IReferenceCreator destRefCreator, IStaticFormulaSlot source, IActiveFormulaSlot dest)
        {
            IStaticFormula sourceFormula = source.Formula;
            // When the source has no formula, the destination's formula is deleted, so a reused
            // destination cell does not keep a formula the source lacks.
            if (sourceFormula == null)
            {
                dest.DeleteFormula();
                return;
            }

            // The builder must be created first, then filled by the visitor walking the source
            // formula, and only then finished; FinishFormula comes after Accept.
            IFormulaBuilder destFormula = dest.CreateFormula();
            sourceFormula.Accept(new DuplicateFormulaVisitor(sourceNavigator, destNavigator, destRefCreator, destFormula));
            destFormula.FinishFormula();
        }

        /// <summary>
        /// Scalar values are rebuilt through the runtime value proxy. Unset, Empty and StickyEmpty
        /// return their shared instances. Lists, references and arrays recurse or are rebased onto
        /// the destination. Any other type throws ArgumentOutOfRangeException.
        /// </summary>
        internal RawValue DuplicateValue(INavigableByUniformId sourceNavigator, INavigableByUniformId destNavigator, IReferenceCreator destRefCreator, RawValue source)
        {
            switch (source.GetValueType())
            {
                case RawValueType.Unset:
                    return RawValue.Unset;
                case RawValueType.Int32:
                    return RuntimeValueProxy.Proxy.CreateValue(source.ActualValue<int>());
                case RawValueType.DateTime:
                    return RuntimeValueProxy.Proxy.CreateValue(source.ActualValue<DateTime>());
                case RawValueType.String:
                    return RuntimeValueProxy.Proxy.CreateValue(source.ActualValue<string>());
                case RawValueType.Boolean:
                    return RuntimeValueProxy.Proxy.CreateValue(source.ActualValue<bool>());
                case RawValueType.Guid:
                    return RuntimeValueProxy.Proxy.CreateValue(source.ActualValue<Guid>());
                case RawValueType.Double:
                    return RuntimeValueProxy.Proxy.CreateValue(source.ActualValue<double>());
                case RawValueType.Error:
                    return RuntimeValueProxy.Proxy.CreateValue(source.ActualValue<CalcValueError>());
                case RawValueType.Decimal:
                    return RuntimeValueProxy.Proxy.CreateValue(source.ActualValue<decimal>());
                case RawValueType.Binary:
                    return RuntimeValueProxy.Proxy.CreateValue(source.ActualValue<byte[]>());
                case RawValueType.List:
                    IEnumerable<RawValue> values = source.ActualValue<IEnumerable<RawValue>>();
                    return DuplicateValueList(sourceNavigator, destNavigator, destRefCreator, values);
                case RawValueType.Empty:
                    return RawValue.Empty;
                case RawValueType.StickyEmpty:
                    return RawValue.StickyEmpty;
                case RawValueType.Reference:
                    // The reference is duplicated relative to the destination navigator's uniform
                    // id, so the copy belongs to the destination cell and not to the source.
                    RawValue plainValue = RuntimeValueProxy.Proxy.CreateValue(destRefCreator.DuplicateReference(destNavigator.UniformId, source.ActualValue<IReference>()));
                    return plainValue;
                case RawValueType.DataArrayContainer:
                    ICellDataArray outerArray = source.ActualValue<ICellDataArray>();
                    return RuntimeValueProxy.Proxy.CreateValue(DuplicateArray(sourceNavigator, destNavigator, destRefCreator, outerArray));
                case RawValueType.ReducedArray:
                    return RuntimeValueProxy.Proxy.CreateValue(DuplicateArray(sourceNavigator, destNavigator, destRefCreator, source.ActualValue<IValueArray>()));
                case RawValueType.ColumnArrayRef:
                    IValueArrayRef arrayRef = source.ActualValue<IValueArrayRef>();
                    return DuplicateArrayRef(sourceNavigator, destNavigator, destRefCreator, arrayRef);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private RawValue DuplicateValueList(INavigableByUniformId sourceNavigator, INavigableByUniformId destNavigator, IReferenceCreator destRefCreator, IEnumerable<RawValue> values)
        {
            // Select is deferred, so each element is duplicated while CreateValueFromList
            // enumerates the sequence. Nested lists recurse through DuplicateValue.
            IEnumerable<RawValue> rv = values.Select(v => DuplicateValue(sourceNavigator, destNavigator, destRefCreator, v));
            return RuntimeValueProxy.Proxy.CreateValueFromList(rv);
        }

        private IValueArray DuplicateArray(INavigableByUniformId sourceNavigator, INavigableByUniformId destNavigator, IReferenceCreator destRefCreator, IValueArray source)
        {
            // If an array with the source's container id already exists in the destination, it is
            // returned without copying its contents again. For example, when two cells hold the
            // same array, the first cell creates and fills it and the second cell reuses it.
            IHasUniformId destArrayOrContainer = destNavigator.ResolveId(source.ContainerUniformId);
            IValueArray destArray;
            if (destArrayOrContainer != null)
            {
                destArray = (IValueArray)destArrayOrContainer;
                return destArray;
            }
            else
            {
                // Otherwise the array's id must have a parent. That parent must resolve in the
                // destination to an IArrayContainer, and the new array is created there under the
                // last segment of the source id. If the parent is not found, the as-cast yields
                // null and InvalidCastException is thrown.
                IUniformId containerId = source.ContainerUniformId.Parent;
                if (containerId == null)
                    throw new InvalidOperationException("Attempt to duplicate an array that is not contained");
                IHasUniformId destContainer = destNavigator.ResolveId(containerId);
                IArrayContainer destArrayContainer = destContainer as IArrayContainer;
                if (destArrayContainer == null)
                    throw new InvalidCastException("Array host does not implement IArrayContainer!");
                destArray = destArrayContainer.CreateArray(source.ContainerUniformId.Segment);
                DuplicateArrayContents(sourceNavigator, destNavigator, destRefCreator, destArray, source);
                return destArray;
            }
        }

        private void DuplicateArrayContents(INavigableByUniformId sourceNavigator, INavigableByUniformId destNavigator, IReferenceCreator destRefCreator, IValueArray dest, IValueArray source)
        {
            // The destination is sized with the source's row count and column names before any
            // SetItem. Every position in the source range is then copied to the same position, and
            // each item goes through DuplicateValue.
            dest.Initialize(source.NumRows, source.ColumnNames);
            foreach (MatrixPos position in source.Range.Cells)
            {
                RawValue value = DuplicateValue(sourceNavigator, destNavigator, destRefCreator, source.GetItem(position));
                dest.SetItem(position, value);
            }
        }
    }
}
