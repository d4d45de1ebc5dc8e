namespace Sollavo.Runtime.Structure.Forms.Data
{
    using System;

    /// <summary>
    /// Flags may be combined; None keeps the default of new id and no attachments.
    /// </summary>
    [Flags]
    public enum FormsetDataDuplicaterOptions
    {
        None = 0,

        DuplicateAttachments = 1, //default (and legacy behavior) is to not duplicate attachments since they can be large

        DuplicateFormsetID = 2, //default behavior is to generate a new GUID ID
    }
}
