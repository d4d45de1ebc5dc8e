using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Sollavo.Core;
using Sollavo.Core.Matrix;
using Sollavo.Core.Metadata;
using Sollavo.Core.UniformId;
using Sollavo.Core.Collections;
using Sollavo.Runtime.Calculation.Reference;
using Sollavo.Runtime.Calculation.ValueArray.Standard;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Calculation.Values.Tables;
using Sollavo.Runtime.Structure.Forms.Active;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Masters;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values;

namespace Sollavo.Runtime.Structure.Forms.Client.ActiveAdaptor
{
    /// <summary>
    /// Adapter to expose a form to external clients
    /// </summary>
    [DebuggerDisplay("{FormKey}")]
    public class FormAdapter : IForm, INavigableByUniformId, IHasUniformId, IHasVariableSet, IHasMetadata, IHasInner<object>
    {
        /// <summary>
        /// Adapters are cached per inner item, so repeated lookups return the same FormAdapter and
        /// SheetAdapter instances and event handlers attached by clients stay on one object.
        /// </summary>
        private readonly FormsetAdapter _formset;
        private readonly IActiveForm _inner;
        /// <summary>
        /// Keyed by sheet name. An entry is removed when the sheet with that name is deleted, and
        /// replaced when another sheet takes the name, so a later sheet with the same name gets a
        /// new adapter.
        /// </summary>
        private readonly Dictionary<string, SheetAdapter> _wrappedSheets = new Dictionary<string, SheetAdapter>();

        public FormAdapter(FormsetAdapter formset, IActiveForm form)
        {
            _formset = formset;
            _inner = form;
            // The subscriptions are kept in fields but never disposed here, so the inner form
            // keeps this adapter alive for as long as its observables live.
            _sheetCreatedSubscription = _inner.SheetCreated.Subscribe(OnSheetCreated);
            _sheetDeletedSubscription = _inner.SheetDeleted.Subscribe(OnSheetDeleted);
        }

        #region IExtendedForm Implementation

        /// <summary>
        /// Exposes the inner IActiveForm for special cases
        /// </summary>
        public IActiveForm Inner
        {
            get { return _inner; }
        }

        public FormKey FormKey
        {
            get { return Inner.Id; }
        }

        public string MasterName
        {
            get { return Inner.Calcs.Id.Name; }
            set { throw new NotImplementedException(); }
        }

        public string TableName
        {
            get { return Inner.Id.TableName; }
            set { throw new NotImplementedException(); }
        }

        public bool CanDuplicate
        {
            get { return true; }
        }

        public bool IsInternal
        {
            get { return false; }
        }

        public IMetadata Metadata
        {
            get { return new MetadataAdapter(Inner.MetadataValues); }
        }

        /// <summary>
        /// Provides an enumeration of all sheets in the Form
        /// </summary>
        public IEnumerable<ISheet> Sheets
        {
            // This is lazy: each enumeration re-reads the inner sheets and wraps them through the
            // cache, so it reflects sheets added or removed since the property was read.
            get { return Inner.Sheets.Items.Select(Wrap); }
        }

        /// <summary>
        /// Create a Sheet with the given name; Returns existing Sheet or new value
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public ISheet CreateSheet(string name)
        {
            var sheet = Inner.Sheets.GetItem(name);
            // The first lookup does not create anything. The second call passes true, which
            // creates the sheet only when it is missing, so an existing sheet is returned
            // unchanged.
            return (sheet == null) ?  Wrap(Inner.Sheets.GetItem(name, true)) : Wrap(sheet);
        }

        /// <summary>
        /// Deletes the named sheet and it's content;
        /// </summary>
        /// <param name="name"></param>
        public void DeleteSheet(string name)
        {
            Inner.Sheets.Delete(name);
        }

        /// <summary>
        /// Finds the first sheet that matches the given rule.
        /// </summary>
        /// <param name="predicate"></param>
        /// <returns>Matching Sheet or null</returns>
        public ISheet FindSheet(Func<ISheet, bool> predicate)
        {
            return Sheets.FirstOrDefault(predicate);
        }

        /// <summary>
        /// Gets a sheet using the UniformId of the sheet
        /// </summary>
        /// <param name="id">Uniform ID (UID) of the sheet.</param>
        public ISheet GetSheet(long id)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Return the sheet with the given name or null if there is no such sheet.
        /// </summary>
        public ISheet GetSheet(string name)
        {
            // Returns null if not found
            return Wrap(Inner.Sheets.GetItem(name));
        }

        /// <summary>
        /// Gets the group of cells associated with the given name
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>a Table</returns>
        public ITable GetTable(string name)
        {
            // Each reference is like a name, navigable by its own root segment
            var reference = GetNamedReference(name);

            // A name that does not parse yields a failed result, and this returns null instead of
            // throwing.
            if (!reference.IsSuccess)
                return null;

            // Now convert the reference to a table
            return ResolveReferenceToTable(reference.Value, name);
        }

        /// <summary>
        /// Defines a name referencing the range.
        /// </summary>
        /// <param name="name">name</param>
        /// <param name="referencedCell">referenced cell</param>
        public void DefineName(string name, string referencedCell)
        {
            Inner.SetNamedReference(name, referencedCell);
        }

        /// <summary>
        /// Defines a name referencing the range.
        /// </summary>
        /// <param name="name">name to assign</param>
        /// <param name="referencedCell">referenced cell ID</param>
        public void DefineName(string name, IUniformId referencedCell)
        {
            // Only cell IDs on axis 13 are handled here. Any other axis throws before a reference
            // or name is created, so a failed call leaves no empty name behind.
            if (referencedCell.Segment.Axis.AxisId != 13)
                throw new NotImplementedException();

            // Create the reference; Parent is sheet
            var cellReference = Inner.Formset.ReferenceCreator.CreateMatrixCellReference(referencedCell.Parent, referencedCell, true, true);

            // Passing true creates the name when it is missing. An existing name is retargeted, so
            // its old reference is replaced and not kept alongside.
            var namedRef = Inner.NamedReferences.GetItem(name, true);
            namedRef.SetIndirectReference(cellReference);
        }

        /// <summary>
        /// Define a name referencing a rectangular range on a sheet.
        /// Creates the name if it doesn't exist
        /// </summary>
        /// <param name="name"> name</param>
        /// <param name="sheetName"> sheet name</param>
        /// <param name="range"> area (range) on the sheet</param>
        public void DefineName(string name, string sheetName, MatrixRange range)
        {
            // First make sure the sheet exists or we have a failure
            var sheet = Inner.Sheets.GetItem(sheetName);
            // The sheet is checked before the name is created, so a missing sheet leaves no
            // dangling defined name behind.
            if (sheet == null)
                throw new InvalidOperationException("Creating a defined name for a range on a non-existent sheet is not allowed.");

            // Create the reference; Maybe sheet exists or we could have a failure
            var rangeReference = Inner.Formset.ReferenceCreator.CreateRangeReference(Inner.UniformId, sheet.UniformId, range, false, false, false, false);

            // This is the same get-or-create step as the single-cell overload. Redefining an
            // existing name overwrites its target.
            var namedRef = Inner.NamedReferences.GetItem(name, true);
            namedRef.SetIndirectReference(rangeReference);
        }

        /// <summary>
        /// Invoke form-level macro pseudo-method
        /// </summary>
        /// <param name="macroName"></param>
        public void InvokeMacro(string macroName)
        {
            Inner.InvokeMacro(macroName);
        }

        /// <summary>
        /// Returns the IFormset which owns this form/
        /// </summary>
        public IFormset Formset
        {
            get { return _formset; }
        }

        /// <summary>
        /// Return the cell with the given name or null if there is no such cell.
        /// </summary>
        public ICell GetCellByName(string name)
        {
            var reference = GetNamedReference(name);

            // A parse failure and a name with no target both give null, so callers cannot tell
            // them apart.
            if (!reference.IsSuccess)
                return null;

            var refValue = reference.Value;

            // null is valid 
            if (reference.Value == null)
                return null;

            IActiveMatrixCell cell;

            // This may return null because the target doesn't resolve
            if (_inner.TryResolveToCell(refValue, out cell))
            {
                // The cell is wrapped through its parent sheet's adapter, so the ICell comes from
                // the cached SheetAdapter for that sheet.
                return Wrap(cell.Parent).Wrap(cell);
            }

            return null;
        }

        #endregion

        /// <summary>
        /// The event carries the lazy Sheets enumeration, not a snapshot, so handlers see the
        /// sheets as they are when they enumerate.
        /// </summary>
        private void OnSheetDeleted(string name)
        {
            if (name != null)
            {
                _wrappedSheets.Remove(name);
            }

            var sheetsChanged = SheetsChanged;
            if (sheetsChanged != null)
            {
                sheetsChanged(this, new EventArgs<IEnumerable<ISheet>>(this.Sheets));
            }
        }

        private void OnSheetCreated(IActiveSheet sheet)
        {
            var sheetsChanged = SheetsChanged;
            if (sheetsChanged != null)
            {
                sheetsChanged(this, new EventArgs<IEnumerable<ISheet>>(this.Sheets));
            }
        }

        #region Private Methods

        /// <summary>
        /// Deals with value-macro-format ending as needed for a MatrixCell
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private Result<IReference> GetNamedReference(string name)
        {
            IReference reference;
            // The false argument is passed straight to the inner parser. Any failure is reported
            // with an empty message, so callers only get success or failure.
            if (_inner.ParseReference(name, false, out reference))
                return Result.Success(reference);

            // error
            return Result.Failure<IReference>(string.Empty);
        }

        /// <summary>
        /// Walk the reference to the end and create a TableAdapter for what we need there.
        /// </summary>
        /// <param name="reference"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private ITable ResolveReferenceToTable(IReference reference, string name)
        {
            if (reference == null)
                return null;

            // Indirect references are followed recursively until a range or cell is reached. A
            // cycle of indirect references would recurse without limit, since nothing here tracks
            // visited ids.
            switch (reference.ReferenceType)
            {
                case ReferenceType.Indirect:
                    var ir = Inner.ResolveId(reference.ReferenceUniformId) as IHasIndirectReference;
                    if (ir != null)
                    {
                        return ResolveReferenceToTable(ir.IndirectReference, name);
                    }
                    break;
                case ReferenceType.Range:
                    var r = reference as IMatrixRangeReference;
                    if (r == null)
                        return null;

                    IActiveSheet sheet;
                    if (!_inner.TryResolveSheet(r, out sheet))
                        return null;

                    // A range becomes a table over the sheet's cells, carrying the requested name.
                    return new TableAdapter(new RangeReferenceCellDataArray(sheet, r.Range, name, false));

                case ReferenceType.MatrixCell:
                default:
                    IActiveMatrixCell cell;
                    if (Inner.TryResolveToCell(reference, out cell))
                    {
                        var cellValue = Wrap(cell.Parent).Wrap(cell).Value;
                        // Both the sticky empty value and an ordinary empty value count as having
                        // no table, so an empty cell yields null.
                        if (cellValue.Equals(RuntimeValue.StickyEmpty) || cellValue.IsEmpty)
                            return null;

                        return cellValue.AsTable;
                    }
                    break;
            }

            return null;
        }

        #endregion

        #region IWrappedForm Implementation

        private IDisposable _sheetCreatedSubscription;
        private IDisposable _sheetDeletedSubscription;

        public Masters.FormMasterId MasterId
        {
            get { return Inner.MasterId; }
        }

        public IVariableSet VarSet
        {
            get { return _inner.VarSet; }
        }

        #region INavigableChild<IFormset,FormKey> Implementation

        public IUniformId UniformId
        {
            get
            {
                return Inner.UniformId;
            }
        }

        /// <summary>
        /// Get a child node of the given domain, or null if it doesn't exist
        /// </summary>
        /// <param name="segment"></param>
        /// <returns></returns>
        public IHasUniformId GetChild(IUniformIdSegment segment)
        {
            switch ((FormsetDomainAxes)segment.Axis.AxisId)
            {
                case FormsetDomainAxes.Sheet:
                    var sheet = _inner.GetChild(segment) as IActiveSheet;
                    return (sheet == null) ? null : this.Wrap(sheet);
                case FormsetDomainAxes.GlobalName:
                    var namedReference = _inner.GetChild(segment) as INamedReference;
                    return namedReference;
                default:
                    // Only the Sheet and GlobalName axes are children of a form. Any other axis
                    // throws rather than returning null.
                    throw new ArgumentOutOfRangeException("segment", "Invalid Axis");
            }
        }

        public INavigableByUniformId ParentNavigator
        {
            get { return _formset; }
        }

        #endregion

        #endregion

        #region InternalWrappedForm Implementation

        object IHasInner<object>.Inner
        {
            get
            {
                return _inner;
            }
        }

        internal SheetAdapter Wrap(IActiveSheet sheet)
        {
            if (sheet == null)
            {
                return null;
            }
            else
            {
                SheetAdapter result;

                // A cache hit must wrap this very inner sheet, so a sheet that took the name of a
                // renamed one is wrapped anew; entries for deleted sheets are removed in
                // OnSheetDeleted.
                if (_wrappedSheets.TryGetValue(sheet.Name, out result) && result.Inner == sheet)
                {
                    return result;
                }

                result = new SheetAdapter(this, sheet);

                _wrappedSheets[sheet.Name] = result;

                return result;
            }
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Event fires whenever the Master name of a form is set
        /// Does not fire when a Form is constructed
        /// </summary>
        public event EventHandler<EventArgs<string>> MasterNameChanged;

        /// <summary>
        /// Event fires whenever sheets are added, renamed, or removed from the Form
        /// </summary>
        public event EventHandler<EventArgs<IEnumerable<ISheet>>> SheetsChanged;

        #endregion
    }
}
