using Sollavo.Core.Storage;
using Sollavo.Runtime.Structure.Forms.Client;

namespace Sollavo.Runtime.Structure.Forms.StoredFormset.Storage
{
    /// <summary>
    /// A formset's container is keyed by the formset's Guid as text.
    /// </summary>
    internal static class StorageExtensions
    {
        public static FormsetId ToFormsetId(this ContainerKey innerKey)
        {
            return FormsetId.Parse(innerKey.ItemId.AsString, new StorageFormsetIdParser());
        }

        public static ContainerKey ToContainerKey(this FormsetId outerKey, string type)
        {
            return ContainerKey.Create(type, outerKey.Id.ToString());
        }
    }
}
