namespace FenteDor.Forms.Views
{
    using System;
    using FenteDor.Forms.Core;

    /// <summary>
    /// CheckBoxElement represents a check box on a Form, where the user can make selection
    /// </summary>
    [Serializable]
    public class CheckBoxElement : GuiElement
    {
        /// <summary>
        /// Builds the value from the element id and reference only; no value of its own is set
        /// here.
        /// </summary>
        internal override EntryValue GetEntryValue()
        {
            return new EntryValue( base.Id, base.ElementReference );
        }
    }
}
