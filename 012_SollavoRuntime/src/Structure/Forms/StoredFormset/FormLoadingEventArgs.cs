using System;
using Sollavo.Core.IO;
using Sollavo.Core.Metadata;
using Sollavo.Core.Storage;
using Sollavo.Core.Values;
using Sollavo.Runtime.Structure.Forms.Data;

namespace Sollavo.Runtime.Structure.Forms.StoredFormset
{
    /// <summary>
    /// 	Arguments given to a handler of a event of a FormsetData instance.
    /// </summary>
    public class FormLoadingEventArgs : EventArgs
    {
    }
}
