using System.Collections.Generic;

namespace Sollavo.Core.Storage
{
    /// <summary>
    /// How the containers of one definition are kept inside their parent's store (as folders, or
    /// as archives), by storage name.
    /// </summary>
    public interface IContainerFactory
    {
        /// <summary>
        /// The store of a root container, from the context's configuration.
        /// </summary>
        IContainerStore GetRoot(IContainerContext context);

        IEnumerable<string> GetNames(IContainerStore parent);

        IContainerStore Get(IContainerStore parent, string name);

        bool Delete(IContainerStore parent, string name);

        bool Rename(IContainerStore parent, string oldName, string newName);
    }
}
