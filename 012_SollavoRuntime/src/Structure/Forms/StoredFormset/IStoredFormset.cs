/*
 * Stored formset identified by formset id. It returns its descriptor, loads data with an optional
 * password or with a salt and hash pair, saves data, and exposes variant-keyed attachments.
 */
namespace Sollavo.Runtime.Structure.Forms.StoredFormset
{
    using Common;
    using Data;

    using Sollavo.Core.Collections;
    using Sollavo.Core.Values;

    using Client;

    public interface IStoredFormset : Sollavo.Core.IIdentifiable<FormsetId>
    {
        IFormsetDescriptor GetDescriptor();

        IFormsetData Load(string password = null);

        IFormsetData Load(string salt, string hash);

        void Save(IFormsetData data);

        IItemProvider<Variant, IAttachment> Attachments { get; }
    }
}
