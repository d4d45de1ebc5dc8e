using System;
using Sollavo.Runtime.Structure.Forms.Client;

namespace Sollavo.Runtime.Structure.Forms.StoredFormset.Storage
{
    /// <summary>
    /// Parses a formset id as the storage names it: its Guid.
    /// </summary>
    public class StorageFormsetIdParser : IFormsetIdParser
    {
        public FormsetId Parse(string s)
        {
            return new FormsetId(Guid.Parse(s));
        }
    }
}
