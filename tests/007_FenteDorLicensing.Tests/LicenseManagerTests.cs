/*
 * The feature map written in the constructor names two features, Efile at bit 0 and BankProducts
 * at bit 9, and each test builds its manager from that file. AssertNull defines the null licence
 * the tests expect: not valid, empty authorization code and key, client id 0, and both mapped
 * features off. The constructor makes the temporary folder current before any manager runs.
 * Dispose restores the working folder, deletes the temporary folder, and removes this test's
 * context subfolder from the common folder.
 */
using System;
using System.IO;
using Xunit;

namespace FenteDor.Licensing.Tests
{
    // Through the manager as LicenseManagerBuilder joins it. The plain store's folder is the common
    // application data folder, so each test takes a context (a subfolder) of its own; the dual
    // store's second folder is SoftwareLicense under the working folder, here a temp folder.
    public class LicenseManagerTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "lic-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The random suffix keeps each test's context subfolder under the shared common folder
        /// apart from any other run's.
        /// </summary>
        private readonly string _context = "Test" + Guid.NewGuid().ToString("N");
        private readonly string _previousDirectory = Environment.CurrentDirectory;
        private readonly string _featureMapFile;
        private static readonly string CompanyLicenseDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "FenteDor", "SoftwareLicense");

        public LicenseManagerTests()
        {
            Directory.CreateDirectory(_folder);
            // From here on the relative "SoftwareLicense" path in the dual-store test resolves
            // inside this temporary folder.
            Environment.CurrentDirectory = _folder;
            _featureMapFile = Path.Combine(_folder, "features.xml");
            File.WriteAllText(_featureMapFile, "<FeatureMap><Feature Name=\"Efile\" Bit=\"0\" /><Feature Name=\"BankProducts\" Bit=\"9\" /></FeatureMap>");
        }

        public void Dispose()
        {
            // The earlier working folder is restored before the temporary one it points into is
            // deleted.
            Environment.CurrentDirectory = _previousDirectory;
            Directory.Delete(_folder, true);
            var specialFolder = Path.Combine(CompanyLicenseDataPath, _context);
            if (Directory.Exists(specialFolder))
            {
                Directory.Delete(specialFolder, true);
            }
        }

        private static void AssertNull(ILicenseInfo license)
        {
            Assert.False(license.IsValid());
            Assert.Equal(string.Empty, license.AuthorizationCode);
            Assert.Equal(0u, license.ClientId);
            Assert.Equal(string.Empty, license.Key);
            Assert.False(license.IsFeatureEnabled("Efile"));
            Assert.False(license.IsFeatureEnabled("BankProducts"));
        }

        [Fact]
        public void Decode_KeyThatCannotBeVerified_GivesNullLicenceWithEveryFeatureOff()
        {
            var manager = new LicenseManagerBuilder().CreateLicenseManager(_featureMapFile);

            AssertNull(manager.Decode("OFFICE-1234", "ABCD-EFGH-IJKL-MNOP"));
        }

        [Fact]
        public void RegisterLicense_RefusedKey_GivesNullLicenceAndStoresNothing()
        {
            var manager = new LicenseManagerBuilder().CreateLicenseManager(_featureMapFile);

            AssertNull(manager.RegisterLicense("OFFICE-1234", _context, "ABCD-EFGH-IJKL-MNOP"));

            Assert.Equal(0, manager.GetAllLicenses(_context).Count);
            AssertNull(manager.GetExistingLicense("OFFICE-1234", _context));
            // Directory.GetFiles throws when the folder is missing, so this passes only if
            // registering created the context folder but wrote no file into it.
            Assert.Empty(Directory.GetFiles(Path.Combine(CompanyLicenseDataPath, _context)));
        }

        [Fact]
        public void GetAllLicenses_DualStore_SkipsUnreadableLicenceFilesInBothFolders()
        {
            // Unreadable licence files are planted in both folders the dual store reads: the
            // absolute common path and the relative one under the working folder.
            foreach (var root in new[] { CompanyLicenseDataPath, "SoftwareLicense" })
            {
                Directory.CreateDirectory(Path.Combine(root, _context));
                File.WriteAllText(Path.Combine(root, _context, "H42.lic"), "not a licence");
            }
            var manager = new LicenseManagerBuilder().CreateDualStoreLicenseManager(_featureMapFile);

            // Both unreadable files are skipped, leaving zero licences, not an exception.
            Assert.Equal(0, manager.GetAllLicenses(_context).Count);
            AssertNull(manager.GetExistingLicense("OFFICE-1234", _context));
        }
    }
}
