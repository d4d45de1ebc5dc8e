/*
 * Metadata-bearing environment that supplies the formset data factory and the stored formset
 * repository.
 */
namespace Sollavo.Runtime.Structure.Forms.Client
{
    using Sollavo.Core.Metadata;

    using StoredFormset;
    using Data;

    public interface IFormsetEnvironment : IHasMetadata
    {
        IFormsetDataFactory FormsetDataFactory { get; }

        IStoredFormsetRepository StoredFormsetRepository { get; }
    }
}
