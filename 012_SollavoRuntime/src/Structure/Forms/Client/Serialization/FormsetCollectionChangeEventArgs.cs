using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Sollavo.Runtime.Structure.Forms.Client.Serialization
{
    /// <summary>
    /// Event args about changes to the Formset Collection (e.g. when a form set gets added or removed)
    /// </summary>
    public class FormsetCollectionChangeEventArgs : EventArgs
    {
        /// <summary>
        /// Both sequences are copied at once, so later changes to the sources do not show here. A
        /// null argument throws.
        /// </summary>
        public FormsetCollectionChangeEventArgs(IEnumerable<FormsetId> added, IEnumerable<FormsetId> removed)
        {
            Added = new Collection<FormsetId>(added.ToList());
            Removed = new Collection<FormsetId>(removed.ToList());
        }

        public Collection<FormsetId> Added { get; private set; }

        public Collection<FormsetId> Removed { get; private set; }
    }
}
