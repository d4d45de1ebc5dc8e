using System;
using FenteDor.Taxes;
using NLog;
using Sollavo.Taxes.ElectronicFiling.SubmissionPackager.Core.Properties;
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.ElectronicFiling.SubmissionPackager.Core
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("6D3BB14F-559F-4193-A81C-146FDCA18DA4")]
    public static class SubmissionPackageHelper
    {
        public static readonly Logger Log = LogManager.GetCurrentClassLogger();
        
        public static ISubmissionPackageHost GetSubmissionPackage(string agencyId, string agencyReturnKind, string packageType)
        {
            // Null and empty strings are both rejected, each with ArgumentNullException.
            if (string.IsNullOrEmpty(agencyId)) throw new ArgumentNullException("agencyId");
            if (string.IsNullOrEmpty(agencyReturnKind)) throw new ArgumentNullException("agencyReturnKind");
            if (string.IsNullOrEmpty(packageType)) throw new ArgumentNullException("packageType");

            // The package type string is parsed by name before the lookup below.
            var packageClassification = Package.Parse(packageType, Package.NameLookupBy.Name);
            return GetSubmissionPackage(agencyId, agencyReturnKind, packageClassification); 
        }

        /// <summary>
        /// Use the agency ID, agency return kind and package type to get a 
        /// submission packager.
        /// agencyId e.g. US, CA, TC
        /// agencyReturnKind e.g. state, fed, e-1040
        /// packageType e.g. e-file.data.state.e-1040, efileFederalIndividualResponse, efile.syslog
        /// based on the assumption that plugin naming convention is NN.[Package class].efileType.Submission.dll
        /// </summary>
        public static ISubmissionPackageHost GetSubmissionPackage(string agencyId, string agencyReturnKind, Package packageType)
        {
            Log.Debug("Determining appropriate submission packager to use");

            string packageClassification;

            // Attempt to find long name match first.  If not found, try classification (if it's an error type)
            packageClassification = packageType.Name; 
            // Example: agency "CA", name "X", kind "state" gives "CA.X.state.Submission.dll",
            // compared case-insensitively with each host's key.
            var pluginName = agencyId + "." +
                                  packageClassification +
                                  "." + agencyReturnKind +
                                  ".Submission.dll";
            // A new provider is created on each call, so the plugin directory is scanned on every
            // lookup.
            var packageProvider = new SubmissionPackageHostProvider();

            foreach (var submissionPackage in packageProvider.SubmissionPackages)
            {
                if (String.Equals(pluginName, submissionPackage.SubmissionPackageTypeKey, StringComparison.CurrentCultureIgnoreCase))
                {
                    return submissionPackage;
                }
            }

            // Second try uses the classification in place of the name, for example
            // "CA.<classification>.state.Submission.dll".
            packageClassification = packageType.Classification.ToString(); // Classification (e.g. efile.data.state required)
            pluginName = agencyId + "." +
                                  packageClassification +
                                  "." + agencyReturnKind +
                                  ".Submission.dll";

            foreach (var submissionPackage in packageProvider.SubmissionPackages)
            {
                if (String.Equals(pluginName, submissionPackage.SubmissionPackageTypeKey, StringComparison.CurrentCultureIgnoreCase))
                {
                    return submissionPackage;
                }
            }

            // Default by agencyId
            if (IsFederalAgencyId(agencyId))
            {
                return new SubmissionPackageHost();
            }
            return new SubmissionPackageHost(new StateSubmissionPackage());
        }

        private static bool IsFederalAgencyId(string agencyId)
        {
            return agencyId.Equals("US", StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
