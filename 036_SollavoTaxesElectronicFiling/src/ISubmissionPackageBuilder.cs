using System.Runtime.InteropServices;


namespace Sollavo.Taxes.ElectronicFiling
{
    /// <summary>
    /// No Guid is given here, so its COM identity is generated from the type. The lower-case
    /// members name the package folders (entry names are built from them); the others select a
    /// location in the submission packager.
    /// </summary>
    [ComVisible(true)]
    public enum SubmissionPackagePaths
    {
        manifest, xml, attachment, irs,
        StateSpecific, Metadata, ManifestRootPath, EfileRootPath, IrsRootPath
    }

    [ComVisible(true)]
    [Guid("00BF32FD-3474-3625-9BE3-0BB034687732")]
    public interface ISubmissionPackageBuilder
	{
        void AddEfileToSubmissionPackage(SubmissionPackagePaths submissionPath, IEfile efile);
        void AddBinaryAttachmentsToSubmissionPackage(SubmissionPackagePaths submissionPath, IBinaryAttachmentCollection binaryAttachmentCollection);
        /// <summary>
        /// Called after the Add methods, once the package contents are complete.
        /// </summary>
        void BuildSubmissionPackage(string aTargetSubmissionPackagePath, string aTargetSubmissionPackageFileName);
	}

}
