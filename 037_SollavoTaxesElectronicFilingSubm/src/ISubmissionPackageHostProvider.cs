/*
 * Contract for discovering packages: a cached host list, a Reload that rebuilds it, and creation
 * of plug-ins from assemblies.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Sollavo.Taxes.ElectronicFiling.SubmissionPackager.Core
{
    public interface ISubmissionPackageHostProvider
    {
        List<ISubmissionPackageHost> SubmissionPackages { get; }

        void Reload();

        IEnumerable<ISubmissionPackage> GetPlugIns(IEnumerable<Assembly> plugins);
    }
}
