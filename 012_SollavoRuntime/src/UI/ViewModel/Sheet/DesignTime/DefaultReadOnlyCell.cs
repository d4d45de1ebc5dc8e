/*
 * Supplies an ICellBase whose getters return fixed placeholders: a null uniform id, the
 * NullMetadata singleton, an unset entered value, empty calculated and current values, an empty
 * formula, and false for both the override and calculated flags. Each setter and ClearOverride
 * throws NotImplementedException, so the cell can only be read, never edited.
 */
using System;
using Sollavo.Core.Metadata;
using Sollavo.Core.UniformId;
using Sollavo.Core.Values;
using Sollavo.Runtime.Calculation.Values;

namespace Sollavo.Runtime.UI.ViewModel.Sheet.DesignTime
{
    /// <summary>
    /// A minimal implementation of <see cref="ICellBase"/> that returns default, empty values.
    /// </summary>
    ///<remarks>Not for production use</remarks>
    public class DefaultReadOnlyCell : ICellBase
    {
        public IUniformId UniformId
        {
            get { return null; }
        }

        public IMetadata Metadata
        {
            get { return NullMetadata.Singleton; }
        }

        /// <summary>
        /// The entered value is Unset while the calculated and current values are Empty, so code
        /// that tells those two states apart sees a cell where nothing was ever entered.
        /// </summary>
        public RuntimeValue EnteredValue
        {
            get { return RuntimeValue.Unset; }
        }

        public RuntimeValue CalculatedValue
        {
            get { return RuntimeValue.Empty; }
            set { throw new NotImplementedException(); }
        }

        public RuntimeValue Value
        {
            get {return RuntimeValue.Empty; }
            set { throw new NotImplementedException();}
        }

        public bool IsOverridden
        {
            get { return false; }
        }

        public bool IsCalculated
        {
            get { return false; }
        }

        public void ClearOverride()
        {
            throw new NotImplementedException();
        }

        public string Formula
        {
            get { return string.Empty; }
            set { throw new NotImplementedException(); }
        }
    }
}
