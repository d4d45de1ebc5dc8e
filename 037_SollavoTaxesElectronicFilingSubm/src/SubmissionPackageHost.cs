/*
 * Wraps one ISubmissionPackage and forwards every property and method to it unchanged, so a
 * plug-in or a built-in package can be handed out through the ISubmissionPackageHost contract.
 * SubmissionPackageHostProvider wraps each discovered plug-in in a host. SubmissionPackageHelper
 * returns either one of those hosts or a new host over a DefaultSubmissionPackage or a
 * StateSubmissionPackage. The wrapped package is fixed at construction and the host holds no other
 * state, so all package data lives in the wrapped object.
 */
using System;
using System.Xml;
using System.Xml.Xsl;
using NLog;
using Sollavo.Taxes.ElectronicFiling.SubmissionPackager.Core.Attributes;

namespace Sollavo.Taxes.ElectronicFiling.SubmissionPackager.Core
{
    public class SubmissionPackageHost : ISubmissionPackageHost
    {
        /// <summary>
        /// One NLog logger named after this class is shared by every host instance.
        /// </summary>
        public static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The constructor does not check for null, so a null package is only noticed as a
        /// NullReferenceException on the first forwarded member.
        /// </summary>
        private readonly ISubmissionPackage submissionPackage;

        /// <summary>
        /// Used for the federal default, when agencyId is "US" and no plug-in matches, and for the
        /// first entry in the provider's list.
        /// </summary>
        public SubmissionPackageHost()
            : this(new DefaultSubmissionPackage())
        {
        }

        public SubmissionPackageHost(ISubmissionPackage submissionPackage)
        {
            // The concatenation calls the package's ToString. A null package logs the prefix alone
            // and does not throw here.
            Log.Debug("Submission Package Type: " + submissionPackage);
            this.submissionPackage = submissionPackage;
        }

        /// <summary>
        /// Gives access to members that are not on the interface, such as
        /// SubmissionManifestTransform on StateSubmissionPackage.
        /// </summary>
        public ISubmissionPackage SubmissionPackage { get { return submissionPackage; } }
        /// <summary>
        /// The wrapped package's own key is passed through, so the helper's name matching sees the
        /// plug-in's key and not one belonging to the host.
        /// </summary>
        public string SubmissionPackageTypeKey { get { return submissionPackage.SubmissionPackageTypeKey; } }
        public string SubmissionID { get { return submissionPackage.SubmissionID; } }
        public XmlDocument SubmissionManifest { get { return submissionPackage.SubmissionManifest; } }
        public IEfile Efile { get { return submissionPackage.Efile; } }
        public IEfile IrsEfile { get { return submissionPackage.IrsEfile; } }
        public IBinaryAttachmentCollection Attachments { get { return submissionPackage.Attachments; } }
        public IBinaryAttachmentCollection IrsAttachments { get { return submissionPackage.IrsAttachments; } }

        /// <summary>
        /// Each Add method forwards its arguments to the wrapped package's overload with the same
        /// parameter list. Because the field is typed as the interface, the call goes to that
        /// overload in whichever implementation was wrapped.
        /// </summary>
        public void AddEfile(SubmissionPackagePaths path, string efileFileNamePath, string submissionId)
        {
            submissionPackage.AddEfile(path, efileFileNamePath, submissionId);
        }

        public void AddEfile(SubmissionPackagePaths path, IEfile efile)
        {
            submissionPackage.AddEfile(path, efile);
        }

        public void AddEfile(SubmissionPackagePaths path, IEfile efile, string styleSheetUri)
        {
            submissionPackage.AddEfile(path, efile, styleSheetUri);
        }

        public void AddEfile(SubmissionPackagePaths path, string submissionId, byte[] efile)
        {
            submissionPackage.AddEfile(path, submissionId, efile);
        }

        public void AddEfile(SubmissionPackagePaths path, string submissionId, byte[] efile, string styleSheetUri)
        {
            submissionPackage.AddEfile(path, submissionId, efile, styleSheetUri);
        }

        public void AddEfile(SubmissionPackagePaths path, string submissionId, byte[] efile, XslCompiledTransform transform)
        {
            submissionPackage.AddEfile(path, submissionId, efile, transform);
        }

        /// <summary>
        /// The ITwEfile overloads are separate from the IEfile ones; the argument's compile-time
        /// type decides which of the two the caller reaches.
        /// </summary>
        public void AddEfile(SubmissionPackagePaths path, ITwEfile efile)
        {
            submissionPackage.AddEfile(path, efile);
        }

        public void AddEfile(SubmissionPackagePaths path, ITwEfile efile, string styleSheetUri)
        {
            submissionPackage.AddEfile(path, efile, styleSheetUri);
        }

        public void AddEfile(SubmissionPackagePaths path, ITwEfile efile, XslCompiledTransform transform)
        {
            submissionPackage.AddEfile(path, efile, transform);
        }

        public void AddManifest(SubmissionPackagePaths path, byte[] manifest)
        {
            submissionPackage.AddManifest(path, manifest);
        }

        public void AddManifest(SubmissionPackagePaths path, byte[] manifest, string styleSheetUri)
        {
            submissionPackage.AddManifest(path, manifest, styleSheetUri);
        }

        public void AddManifest(SubmissionPackagePaths path, byte[] manifest, XslCompiledTransform transform)
        {
            submissionPackage.AddManifest(path, manifest, transform);
        }

        public void AddManifest(SubmissionPackagePaths path, IEfile efile)
        {
            submissionPackage.AddManifest(path, efile);
        }

        /// <summary>
        /// C# takes an optional argument's default from the type used at the call site, so this
        /// false and the interface's false must stay equal. Otherwise callers would get different
        /// behavior depending on whether they hold the host or the interface.
        /// </summary>
        public void AddManifest(SubmissionPackagePaths path, IEfile efile, string styleSheetUri, bool applyTWOCANonResHack = false)
        {
            submissionPackage.AddManifest(path, efile, styleSheetUri, applyTWOCANonResHack);
        }

        public void AddManifest(SubmissionPackagePaths path, ITwEfile efile)
        {
            submissionPackage.AddManifest(path, efile);
        }

        public void AddManifest(SubmissionPackagePaths path, ITwEfile efile, string styleSheetUri)
        {
            submissionPackage.AddManifest(path, efile, styleSheetUri);
        }

        public void AddManifest(SubmissionPackagePaths path, ITwEfile efile, XslCompiledTransform transform)
        {
            submissionPackage.AddManifest(path, efile, transform);
        }

        public void AddAttachment(string attachmentFileName)
        {
            submissionPackage.AddAttachment(attachmentFileName);
        }

        public void AddAttachment(string attachmentFileName, byte[] attachmentZip)
        {
            submissionPackage.AddAttachment(attachmentFileName, attachmentZip);
        }

        public void AddAttachment(IBinaryAttachment attachment)
        {
            submissionPackage.AddAttachment(attachment);
        }

        public void AddFederalAttachment(string attachmentFileName)
        {
            submissionPackage.AddFederalAttachment(attachmentFileName);
        }

        public void AddFederalAttachment(string attachmentFileName, byte[] attachmentZip)
        {
            submissionPackage.AddFederalAttachment(attachmentFileName, attachmentZip);
        }

        public void AddFederalAttachment(IBinaryAttachment attachment)
        {
            submissionPackage.AddFederalAttachment(attachment);
        }

        /// <summary>
        /// The host only forwards the call; building and its output belong entirely to the wrapped
        /// package.
        /// </summary>
        public void Build()
        {
            submissionPackage.Build();
        }

        public void Build(string submissionPackageFileName)
        {
            submissionPackage.Build(submissionPackageFileName);
        }

        public byte[] ToByteArray()
        {
            // The array is returned exactly as the wrapped package produced it.
            return submissionPackage.ToByteArray();
        }
    }
}
