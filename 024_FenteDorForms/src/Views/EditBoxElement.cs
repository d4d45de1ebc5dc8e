namespace FenteDor.Forms.Views
{
    using System;
    using FenteDor.Forms.Core;

    /// <summary>
    /// EditBoxElement class represents an edit box GUI element as defined in the runtime ML file
    /// </summary>
    [Serializable]
    public class EditBoxElement : GuiElement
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
