using System.Collections.Generic;

namespace Sollavo.Core.Storage
{
    /// <summary>
    /// How the contents of one definition are kept in their container's store, by storage name.
    /// </summary>
    public interface IContentFactory
    {
        IEnumerable<string> GetNames(IContainerStore container);

        /// <summary>
        /// Null when there is no such content.
        /// </summary>
        byte[] Read(IContainerStore container, string name);

        void Write(IContainerStore container, string name, byte[] data);

        bool Delete(IContainerStore container, string name);

        bool Rename(IContainerStore container, string oldName, string newName);
    }
}
