using System.Collections.Generic;

namespace Sollavo.Core.Storage
{
    /// <summary>
    /// Where one container keeps its files (contents, metadata) and its sub-folders (child
    /// containers): a folder on disk, or a folder inside a zip archive. Nothing is created before
    /// the first write.
    /// </summary>
    public interface IContainerStore
    {
        /// <summary>
        /// The path of the folder, or of the archive and the folder inside it.
        /// </summary>
        string Path { get; }

        bool Exists { get; }

        IEnumerable<string> FileNames { get; }

        IEnumerable<string> FolderNames { get; }

        void Create();

        /// <summary>
        /// Null when there is no such file.
        /// </summary>
        byte[] ReadFile(string name);

        void WriteFile(string name, byte[] data);

        bool DeleteFile(string name);

        bool MoveFile(string oldName, string newName);

        IContainerStore GetFolder(string name);

        bool DeleteFolder(string name);

        bool MoveFolder(string oldName, string newName);
    }
}
