/*
 * Maps each content operation one-to-one onto a file operation of the container's own store, so a
 * content's storage name is its file name in that folder.
 */
using System.Collections.Generic;

namespace Sollavo.Core.Storage
{
    /// <summary>
    /// Contents kept as files in their container's own store.
    /// </summary>
    public class SameContainerContentFactory : IContentFactory
    {
        public IEnumerable<string> GetNames(IContainerStore container)
        {
            // Lists every file in the store, so metadata files kept beside the contents appear
            // here too.
            return container.FileNames;
        }

        public byte[] Read(IContainerStore container, string name)
        {
            return container.ReadFile(name);
        }

        public void Write(IContainerStore container, string name, byte[] data)
        {
            container.WriteFile(name, data);
        }

        public bool Delete(IContainerStore container, string name)
        {
            return container.DeleteFile(name);
        }

        public bool Rename(IContainerStore container, string oldName, string newName)
        {
            return container.MoveFile(oldName, newName);
        }
    }
}
