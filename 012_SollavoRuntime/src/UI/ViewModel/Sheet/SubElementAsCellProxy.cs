/*
 * Makes a runtime element usable wherever a cell is expected. Identity and formula are read from
 * and written to the wrapped cell. Metadata, the values, the override flags and ClearOverride all
 * go to the wrapped element. The proxy keeps no state of its own, so it always reflects both
 * objects as they are now.
 */
using System;
using Sollavo.Core.Metadata;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Values;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public class SubElementAsCellProxy : ICellBase
    {
        private readonly ICellBase _selectedActiveModelCell;
        private readonly IRuntimeElement _selectedActiveModelElement;

        /// <summary>
        /// Neither argument is checked, so a null surfaces only when a member that uses it is first
        /// accessed.
        /// </summary>
        public SubElementAsCellProxy(ICellBase selectedActiveModelCell, IRuntimeElement selectedActiveModelElement)
        {
            _selectedActiveModelCell = selectedActiveModelCell;
            _selectedActiveModelElement = selectedActiveModelElement;
        }

        public IUniformId UniformId
        {
            // The id comes from the cell, not the element, so the proxy is identified as that
            // cell.
            get { return _selectedActiveModelCell.UniformId; }
        }

        public IMetadata Metadata
        {
            get { return _selectedActiveModelElement.Metadata; }
        }

        public RuntimeValue EnteredValue
        {
            get { return _selectedActiveModelElement.EnteredValue; }
        }

        public RuntimeValue CalculatedValue
        {
            get
            {
                return _selectedActiveModelElement.CalculatedValue;
            }
            // The calculated value is read-only through the proxy, and assigning it throws
            // NotSupportedException.
            set { throw new NotSupportedException(); }
        }

        public RuntimeValue Value
        {
            get { return _selectedActiveModelElement.Value; }
            // Writing Value changes the element's value directly.
            set { _selectedActiveModelElement.Value = value; }
        }

        public bool IsOverridden
        {
            get { return _selectedActiveModelElement.IsOverridden; }
        }

        public bool IsCalculated
        {
            get { return _selectedActiveModelElement.IsCalculated; }
        }

        public void ClearOverride()
        {
            _selectedActiveModelElement.ClearOverride();
        }

        public string Formula
        {
            get { return _selectedActiveModelCell.Formula; }
            // Formula edits change the cell's formula, while values still come from the element.
            set { _selectedActiveModelCell.Formula = value; }
        }
    }
}
