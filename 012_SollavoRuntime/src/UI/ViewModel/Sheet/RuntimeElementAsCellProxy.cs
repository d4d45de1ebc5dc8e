/*
 * Lets a runtime element be used as a cell by passing metadata, entered, calculated and current
 * values, override state and ClearOverride through to the wrapped element. CalculatedValue and
 * Value also write straight through to it. Members the element has no counterpart for are answered
 * here rather than forwarded.
 */
using System;
using Sollavo.Core.Metadata;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Values;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public class RuntimeElementAsCellProxy : ICellBase
    {
        private readonly IRuntimeElement _runtimeElement;

        public RuntimeElementAsCellProxy(IRuntimeElement runtimeElement)
        {
            _runtimeElement = runtimeElement;
        }

        public IUniformId UniformId
        {
            // Reading this throws NotSupportedException every time, so code that receives the
            // proxy as a cell must not ask for its id.
            get { throw new NotSupportedException(); }
        }

        public IMetadata Metadata
        {
            get { return _runtimeElement.Metadata; }
        }
        public RuntimeValue EnteredValue
        {
            get { return _runtimeElement.EnteredValue; }
        }
        public RuntimeValue CalculatedValue
        {
            get { return _runtimeElement.CalculatedValue; }
            set { _runtimeElement.CalculatedValue = value; }
        }
        public RuntimeValue Value
        {
            get { return _runtimeElement.Value; }
            set { _runtimeElement.Value = value; }
        }

        public bool IsOverridden
        {
            get { return _runtimeElement.IsOverridden; }
        }

        public void ClearOverride()
        {
            _runtimeElement.ClearOverride();
        }

        public bool IsCalculated
        {
            get { return _runtimeElement.IsCalculated; }
        }

        public string Formula
        {
            // The proxy never has a formula: reading gives an empty string, and assigning throws
            // NotSupportedException.
            get { return string.Empty; }
            set { throw new NotSupportedException(); }
        }
    }
}
