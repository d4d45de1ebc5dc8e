using Sollavo.Core;
using Sollavo.Core.UniformId;

namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// An expandable section of a sheet: the rows or columns from Start, Stride long, repeated
    /// once per record of the bound array, between the minimum and maximum visible records.
    /// </summary>
    public interface ISheetSection : IIdentifiable<string>
    {
        SectionOrientation Orientation { get; set; }

        SheetSectionType SectionType { get; set; }

        int Start { get; set; }

        int Stride { get; set; }

        int MinVisibleRecords { get; set; }

        int MaxVisibleRecords { get; set; }

        IUniformId BoundArray { get; set; }

        string ActiveRecordName { get; set; }
    }
}
