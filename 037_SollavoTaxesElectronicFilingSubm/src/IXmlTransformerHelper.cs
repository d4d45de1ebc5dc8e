using System;
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.ElectronicFiling.SubmissionPackager.Core
{
    /// <summary>
    /// Provide an interface contract for XML transformation helper methods.
    /// </summary>
    [ComVisible(true)]
    [Guid("B29F67AB-FCCF-430F-9080-F65A3A8FBAF2")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IXmlTransformerHelper
    {
        /// <summary>
        /// Determines the name of the transformation file, based on the provided data.
        /// </summary>
        string GetManifestTransformFileName(string agencyId, string longPackageName, 
            string agencyReturnKind);

        /// <summary>
        /// Returns whether or not the manifest transframtion file exists based on the configured directory.
        /// </summary>
        bool DoesManifestTransformExist(string agencyId, string longPackageName, 
            string agencyReturnKind);

        /// <summary>
        /// Determines the name of the transformation file, based on the provided data.
        /// </summary>
        string GetEfileTransformFileName(string agencyId, string longPackageName, string agencyReturnKind);

        /// <summary>
        /// Returns whether or not the efile transframtion file exists based on the configured directory.
        /// </summary>
        bool DoesEfileTransformExist(string agencyId, string longPackageName, string agencyReturnKind);
    }
}
