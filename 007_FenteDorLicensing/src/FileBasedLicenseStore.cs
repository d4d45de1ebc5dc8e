/*
 * Stores each license as a binary-serialized file in a per-context subfolder of a root folder, one
 * file per authorization code. Add and Remove find the file by a name derived from the
 * authorization code. GetAll reads every file in the subfolder, drops duplicates and moves each
 * file to its derived name, so later Add and Remove calls find it there. Folders are created when
 * the store is constructed and again on each folder lookup, so callers need no setup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.AccessControl;
using System.Security.Permissions;

namespace FenteDor.Licensing
{
    public class FileBasedLicenseStore : ILicenseStore
    {
        private string _folderPath;
        
        public FileBasedLicenseStore(string folderPath)
        {
            _folderPath = folderPath;
            Directory.CreateDirectory(folderPath);
        }

        private string GetFolder(string context)
        {
            var folder = Path.Combine(_folderPath, context);
            Directory.CreateDirectory(folder);
            return folder;
        }

        private string GetFilename(string context, SoftwareLicense license)
        {
            // The name is 'H' plus the string's hash code, which may be negative: a hash of -42
            // gives H-42.lic, and licenses with equal authorization codes map to the same file.
            var filename = string.Format(@"H{0}.lic", license.AuthorizationCode.GetHashCode());
            return Path.Combine(GetFolder(context), filename);
        }

        private static void Serialize(SoftwareLicense license, string filename)
        {
            // The new file is created with an ACL that grants the Everyone group full control.
            var fileAcl = new FileSecurity();
            var rule = new FileSystemAccessRule("Everyone", FileSystemRights.FullControl, 
                AccessControlType.Allow);
            fileAcl.AddAccessRule(rule);

            using (var outstream = File.Create(filename, 1024, FileOptions.None, fileAcl))
            {
                // Simple assembly format records the assembly name without its version, so a file
                // can be read by a different build of the assembly.
                var formatter = new BinaryFormatter {AssemblyFormat = FormatterAssemblyStyle.Simple};
                formatter.Serialize(outstream, license);
                outstream.Flush();
            }

        }
        private SoftwareLicense Deserialize(string filename)
        {
            using (FileStream inStream = File.Open(filename, FileMode.Open, FileAccess.Read))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
                return (SoftwareLicense) formatter.Deserialize(inStream);
            }

        }

        public void Add(string context, SoftwareLicense license)
        {
            // serialise license with filetype LIC
            var filename = GetFilename(context, license);
            Serialize(license, filename);
        }

        public void Remove(string context, SoftwareLicense license)
        {
            var filename = GetFilename(context, license);
            if (File.Exists(filename))
            {
                File.Delete(filename);
            }
        }

        public ICollection<SoftwareLicense> GetAll(string context)
        {
            var keyList = new List<string>();
            var licenseCollection = new List<SoftwareLicense>();
            GetFolder(context);

            foreach (var filename in Directory.GetFiles(GetFolder(context)))
            {
                try
                {
                    // deserialize the license from the file
                    var license = Deserialize(filename);
                    var newFilename = GetFilename(context, license);
                    if (!keyList.Contains(newFilename))
                    {
                        licenseCollection.Add(license);
                        keyList.Add(newFilename);
                    }

                    // A file found under another name is rewritten under the derived name and then
                    // deleted. A duplicate is collapsed the same way even though it is left out of
                    // the result.
                    if (!filename.Equals(newFilename))
                    {
                        Serialize(license, newFilename);
                        File.Delete(filename);
                    }

                }
                catch (SerializationException)
                {
                }
            }
            return licenseCollection;
        }
    }
}
