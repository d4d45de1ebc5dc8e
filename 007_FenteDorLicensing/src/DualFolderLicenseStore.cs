/*
 * Keeps licenses in two file stores at once, one under the machine-wide data folder and one in a
 * relative folder. Add and Remove write to both, and reads merge the two, with the machine-wide
 * copy winning.
 */
using System.Collections.Generic;

namespace FenteDor.Licensing
{
    public class DualFolderLicenseStore: ILicenseStore
    {
        private ILicenseStore _specialFolderStore = new SpecialFolderLicenseStore();
        /// <summary>
        /// The relative folder name resolves against the process's current directory.
        /// </summary>
        private ILicenseStore _localStore = new FileBasedLicenseStore(AppFolders.LicenseFolder);

        public void Add(string context, SoftwareLicense license)
        {
            _specialFolderStore.Add(context, license);
            _localStore.Add(context, license);
        }

        public void Remove(string context, SoftwareLicense license)
        {
            _specialFolderStore.Remove(context, license);
            _localStore.Remove(context, license);
        }

        public ICollection<SoftwareLicense> GetAll(string context)
        {
            var licenseDictionary = new Dictionary<string, SoftwareLicense>();
            foreach (SoftwareLicense license in _specialFolderStore.GetAll(context))
            {
                // Dictionary.Add throws ArgumentException if the machine-wide store returns two
                // licenses with the same Key.
                licenseDictionary.Add(license.Key, license);
            }

            foreach (SoftwareLicense license in _localStore.GetAll(context))
            {
                if (!licenseDictionary.ContainsKey(license.Key))
                {
                    licenseDictionary.Add(license.Key, license);
                }
            }
            return licenseDictionary.Values;
        }
    }
}
