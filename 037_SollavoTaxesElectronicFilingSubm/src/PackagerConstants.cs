namespace Sollavo.Taxes.ElectronicFiling.SubmissionPackager.Core
{
    /// <summary>
    /// The packager constants.
    /// </summary>
    public static class PackagerConstants
    {
        /// <summary>
        /// Maximum attachment size allowed.
        /// </summary>
        public const long MaxAllowedAttachmentSize = 62914559;

        /// <summary>
        /// The manifest file name.
        /// </summary>
        public static readonly string ManifestFileName = "/manifest.xml";
    }
}
