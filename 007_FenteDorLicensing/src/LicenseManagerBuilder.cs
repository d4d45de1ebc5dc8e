/*
 * Creates license managers whose feature map is loaded from the given file path. The store is
 * either the machine-wide license store alone or the dual store that also writes a relative local
 * folder.
 */
using System.IO;
using System.Runtime.InteropServices;

namespace FenteDor.Licensing
{
    [Guid("72ACB952-0942-45c4-B98C-17D16A6C99A6")]
    [ComVisible(true)]
    public interface ILicenseManagerBuilder
    {
        ILicenseManager CreateLicenseManager(string featureMapFile);
        ILicenseManager CreateDualStoreLicenseManager(string featureMapFile);
    }
    public class LicenseManagerBuilder : ILicenseManagerBuilder
    {
        public  ILicenseManager CreateLicenseManager(string featureMapFile)
        {
            return new LicenseManager(FeatureMap.Load(new FileInfo(featureMapFile)), new SpecialFolderLicenseStore());
        }

        /// <summary>
        /// Both stores create their folders as soon as they are constructed.
        /// </summary>
        public ILicenseManager CreateDualStoreLicenseManager(string featureMapFile)
        {
            return new LicenseManager(FeatureMap.Load(new FileInfo(featureMapFile)), new DualFolderLicenseStore());
        }
    }
}
