using System.Xml;
using System.Xml.Xsl;
using Sollavo.Taxes.ElectronicFiling.SubmissionPackager.Core.Attributes;
using Sollavo.Taxes.ElectronicFiling.ZipArchiver;

namespace Sollavo.Taxes.ElectronicFiling.SubmissionPackager.Core
{
    /// <summary>
    /// The attribute marks this type for plugin discovery, which also requires it to implement
    /// ISubmissionPackage directly or through a base type. The key here is a bare file name with no
    /// agency or classification prefix, so the helper's name lookup never selects this package; it
    /// is reached only as the non-federal fallback.
    /// </summary>
    [SubmissionPackagePlugin("State.Submission.dll")]
    public class StateSubmissionPackage : DefaultSubmissionPackage, ISubmissionPackage
    {
        /// <summary>
        /// Creates a State submission package
        /// </summary>
        public StateSubmissionPackage()
        {
        }

        /// <summary>
        /// Creates a State submission package
        /// </summary>
        /// <param name="zipArchiveBuilder">Zip builder</param>
        public StateSubmissionPackage(IZipArchiveBuilder zipArchiveBuilder)
            : base(zipArchiveBuilder)
        {
        }

        /// <summary>
        /// Submission package type.  state/fed, e-1040
        /// </summary>
        public string SubmissionPackageTypeKey
        {
            get
            {
                // Must match the attribute value above if both are meant to name the same plugin;
                // the helper compares this key, not the attribute, case-insensitively.
                return "State.Submission.dll";
            }
        }

        /// <summary>
        /// Return the submission ID
        /// </summary> 
        public string SubmissionID
        {
            get
            {
                // The fields read by these properties are inherited from DefaultSubmissionPackage;
                // this class only exposes them through the interface.
                return submissionId;
            }
        }

        /// <summary>
        /// Return the submission manifest object
        /// </summary>
        public XmlDocument SubmissionManifest
        {
            get { return this.submissionManifest; }
        }

        /// <summary>
        /// Return the default manifest transform
        /// </summary>
        public XslCompiledTransform SubmissionManifestTransform
        {
            get { return this.submissionManifestTransform; }
        }

        /// <summary>
        /// Gets the efile.
        /// </summary>
        /// <value> State e-file</value>
        public IEfile Efile
        {
            get { return efile; }
        }

        /// <summary>
        /// Gets the efile.
        /// </summary>
        /// <value>Irs e-file</value>
        public IEfile IrsEfile
        {
            get { return irsEfile; }
        }

        /// <summary>
        /// Return the attachments in this package
        /// </summary> 
        public IBinaryAttachmentCollection Attachments
        {
            get
            {
                return attachments;
            }
        }

        /// <summary>
        /// Return the IRS attachments in this package
        /// </summary> 
        public IBinaryAttachmentCollection IrsAttachments
        {
            get
            {
                return irsAttachments;
            }
        }
    }
}
