/*
 * Creating the fixture makes a uniquely named temporary root with an install folder inside and
 * sets the variable. Disposing it puts back the earlier value, or clears the variable when it was
 * unset, and deletes the whole temporary tree, so a using block bounds its effect on the process.
 */
using System;
using System.IO;

namespace IxleVik.Tests
{
    /// <summary>Points the user's data folder, where ProductManager keeps its registration files, at
    /// a new temporary folder for one test.</summary>
    public sealed class RegistryFolder : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body changes the variable, so this holds
        /// the value to restore in Dispose.
        /// </summary>
        readonly string previous = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        public readonly string Root = Path.Combine(Path.GetTempPath(), "ixlevik-" + Guid.NewGuid().ToString("N"));
        public readonly string InstallRoot;

        public RegistryFolder()
        {
            InstallRoot = Directory.CreateDirectory(Path.Combine(Root, "install")).FullName;
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
        }

        public string[] Files()
        {
            // This is the folder the registry writes into under the redirected data folder. An
            // empty array is returned while it does not exist, so tests can assert that nothing
            // was written.
            string folder = Path.Combine(Root, "data", "Wolters Dalnovik", "Registration");
            return Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", previous);
            Directory.Delete(Root, true);
        }
    }
}
