/*
 * Plain, settable description of a sheet section's layout and binding, keyed by an immutable Id.
 * The constructor requires a non-null id and sets ActiveRecordName to an empty string, so it is
 * never null at the start.
 */
using System.Diagnostics.Contracts;
using Sollavo.Core;
using Sollavo.Core.UniformId;

namespace Sollavo.Runtime.Presentation
{
    internal class SheetSection : ISheetSection
    {
        public SheetSection(string id)
        {
            Contract.Requires(id != null);
            Id = id;
            ActiveRecordName = "";
        }

        public string Id { get; private set; }
        public SectionOrientation Orientation { get; set; }
        public SheetSectionType SectionType { get; set; }
        public int Start { get; set; }
        public int Stride { get; set; }
        public int MinVisibleRecords { get; set; }
        public int MaxVisibleRecords { get; set; }
        public IUniformId BoundArray { get; set; }
        public string ActiveRecordName { get; set; }
    }
}
