/*
 * String-keyed sheet data with metadata, a name and named cell data looked up by string.
 */
namespace Sollavo.Runtime.Structure.Forms.Client
{
    using Core;
    using Core.Collections;
    using Core.Metadata;

    public interface ISheetData : IIdentifiable<string>, IHasMetadata
    {
        string Name { get; }

        IItemProvider<string, INamedCellData> Cells { get; }
    }
}
