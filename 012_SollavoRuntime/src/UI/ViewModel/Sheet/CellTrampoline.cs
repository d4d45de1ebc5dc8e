/*
 * Stands in for a cell identified only by an id. Every getter returns a fixed empty answer (unset
 * values, empty formula, null metadata, false flags), while the setters for CalculatedValue, Value
 * and Formula look up a cell through the Trampoline delegate and write to that cell. The
 * constructor's default delegate returns null, so a caller must assign a working resolver to
 * Trampoline before using any of these setters.
 */
using System;
using Sollavo.Core.Metadata;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Structure.Forms.Client;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    /// <summary>
    /// Cell trampoline converts a regular cell id into an active cell and services the calls through to the runtime.
    /// </summary>
    public sealed class CellTrampoline : ICellBase, ICellTrampoline
    {
        readonly ISheet _sheet;
        readonly IUniformId _id;

        public CellTrampoline(ISheet sheet, IUniformId id)
        {
            _sheet = sheet;
            _id = id;
            // Reference to a Real Cell - not sitting on a sheet instance.
            Trampoline = cellId => null;
        }

        /// <summary>
        /// Resolves an id to the cell that receives writes; each setter below calls it with _id.
        /// </summary>
        public Func<IUniformId, ICellBase> Trampoline {get;set;}

        public IMetadata Metadata { get { return NullMetadata.Singleton; } }
        public RuntimeValue EnteredValue { get { return RuntimeValue.Unset; } }

        public RuntimeValue CalculatedValue 
        {
            get { return RuntimeValue.Unset; }
            // The write lands on the resolved cell, not on this object, so reading CalculatedValue
            // back from here still gives Unset.
            set { Trampoline(_id).CalculatedValue = value; } 
        }

        public RuntimeValue Value
        {
            get { return RuntimeValue.Unset; }
            set { Trampoline(_id).Value = value; }
        }

        public bool IsOverridden { get { return false; } }
        public bool IsCalculated { get { return false; } }
        public void ClearOverride() {}

        public string Formula 
        {
            get { return String.Empty; } 
            set { Trampoline(_id).Formula = value; }
        }

        /// <summary>
        /// This is the same id handed to Trampoline by every setter.
        /// </summary>
        public IUniformId UniformId { get { return _id; } }

        public INavigableByUniformId ParentNavigator { get { return _sheet; } }
        public IHasUniformId GetChild(IUniformIdSegment segment)
        {
            throw new NotSupportedException();
        }
    }
}
