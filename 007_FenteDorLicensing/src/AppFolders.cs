/*
 * Builds the folder paths the license stores use: a shared machine-wide data folder under common
 * application data, and a license subfolder name that is also used on its own as a relative path.
 */
using System.IO;

namespace FenteDor.Licensing
{
    static class AppFolders
    {
        internal static string CompanyDataPath
        {
            get
            {
                return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), "FenteDor");
            }
        }

        internal static string LicenseFolder
        {
            get
            {
                return "SoftwareLicense";
            }
        }

        internal static string CompanyLicenseDataPath
        {
            get
            {
                return Path.Combine(CompanyDataPath, LicenseFolder);
            }
        }
    }
}
