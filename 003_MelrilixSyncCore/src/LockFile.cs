/*
 * Holds an exclusive lock on a file for as long as the object lives, and records the machine name
 * in a sibling file. Dispose releases the lock and deletes both files.
 */
using System;
using System.IO;

namespace Melrilix.SyncCore
{
    public class LockFile : IDisposable
    {
        private string lockFileName;

        private string nameFileName;

        private FileStream file;

        public bool Success {get; private set;}

        public LockFile(string lockFileName) {
            this.lockFileName = lockFileName;
            // The extension is swapped, so "sync.lock" gives "sync.name".
            this.nameFileName = Path.ChangeExtension(lockFileName, ".name");
            try {
                // FileShare.None makes this throw while another handle holds the file, and the
                // catch then leaves Success false.
                file = new FileStream(lockFileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                this.Success = true;
                File.WriteAllText(nameFileName, Environment.MachineName);
            }
            catch { }
        }
 
        public void Dispose()
        {
            // Only an instance that opened the file deletes anything, so a failed instance leaves
            // the current holder's files alone.
            if (file != null)
            {
                file.Close();
                File.Delete(lockFileName);
                File.Delete(nameFileName);
            }
        }
    }
}
