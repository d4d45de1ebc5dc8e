/*
 * Variant-keyed attachment with metadata, read and written as whole byte arrays, with its metadata
 * saved separately.
 */
namespace Sollavo.Runtime.Structure.Forms.StoredFormset
{
    using Core;

    using Sollavo.Core.Metadata;
    using Sollavo.Core.Values;

    public interface IAttachment : IIdentifiable<Variant>, IHasMetadata
    {
        byte[] ReadData();
        void WriteData(byte[] data);
        void SaveMetadata();
    }
}
