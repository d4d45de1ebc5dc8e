using System.Runtime.InteropServices;
using Sollavo.Taxes.ElectronicFiling.SubmissionPackager.Core;

namespace Sollavo.Taxes.ElectronicFiling.SubmissionPackager.Core
{
    /// <summary>
    /// Provides a factory class for building a new instance of a submission package host.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("03796575-B003-4440-90D1-C9F44CC97F07")]
    [ComVisible(true)]
    public class SubmissionPackagerCorePackageFactory
    {
        /// <summary>
        /// COM-visible instance entry point, since COM clients cannot call the static helper
        /// directly.
        /// </summary>
        public ISubmissionPackageHost GetSubmissionPackage(string agencyId, string agencyReturnKind, string packageType)
        {
            return SubmissionPackageHelper.GetSubmissionPackage(agencyId, agencyReturnKind, packageType);
        }
    }
}
