/*
 * Delegates every call to a file store rooted at the license subfolder of the machine-wide common
 * application data folder, which is created when this store is constructed.
 */
using System.Collections.Generic;

namespace FenteDor.Licensing
{
    internal class SpecialFolderLicenseStore : ILicenseStore
    {
        private ILicenseStore _fileStore = new FileBasedLicenseStore(AppFolders.CompanyLicenseDataPath);

        public void Add(string context, SoftwareLicense license)
        {
            _fileStore.Add(context, license);
        }

        public void Remove(string context, SoftwareLicense license)
        {
            _fileStore.Remove(context, license);
        }

        public ICollection<SoftwareLicense> GetAll(string context)
        {
            return _fileStore.GetAll(context);
        }
    }
}
