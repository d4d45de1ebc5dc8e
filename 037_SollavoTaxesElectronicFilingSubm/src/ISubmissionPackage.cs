/*
 * Defines the COM-visible contract for a submission package, with members that add e-files,
 * manifests and attachments and members that build the package or return it as bytes.
 * SubmissionPackageTypeKey is how an implementation is chosen: SubmissionPackageHelper compares
 * it, ignoring case, with names built as agencyId.classification.agencyReturnKind.Submission.dll.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Xsl;

namespace Sollavo.Taxes.ElectronicFiling.SubmissionPackager.Core
{
    /// <summary>
    /// The interface is dual, so COM clients bind by vtable slot in declaration order; reordering,
    /// inserting or removing members, or changing the Guid, breaks clients built against the old
    /// layout.
    /// </summary>
    [ComVisible(true)]
    [Guid("63C1E117-1A88-4996-AA5C-F1E31E3D2E85")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ISubmissionPackage 
    {
        /// <summary>
        /// StateSubmissionPackage returns the fixed key "State.Submission.dll".
        /// </summary>
        string SubmissionPackageTypeKey { get; }

        string SubmissionID { get; }

        /// <summary>
        /// When exported to COM, overloads receive decorated names in declaration order, such as
        /// AddEfile, AddEfile_2 and AddEfile_3, so moving one overload renames the others for COM
        /// callers.
        /// </summary>
        void AddEfile(SubmissionPackagePaths path, string efileFileNamePath, string submissionId);
        void AddEfile(SubmissionPackagePaths path, IEfile efile);
        void AddEfile(SubmissionPackagePaths path, IEfile efile, string styleSheetUri);
        void AddEfile(SubmissionPackagePaths path, string submissionId, byte[] efile);
        void AddEfile(SubmissionPackagePaths path, string submissionId, byte[] efile, string styleSheetUri);
        void AddEfile(SubmissionPackagePaths path, string submissionId, byte[] efile, XslCompiledTransform transform);
        void AddEfile(SubmissionPackagePaths path, ITwEfile efile);
        void AddEfile(SubmissionPackagePaths path, ITwEfile efile, string styleSheetUri);
        void AddEfile(SubmissionPackagePaths path, ITwEfile efile, XslCompiledTransform transform);

        void AddManifest(SubmissionPackagePaths path, byte[] manifest);
        void AddManifest(SubmissionPackagePaths path, byte[] manifest, string styleSheetUri);
        void AddManifest(SubmissionPackagePaths path, byte[] manifest, XslCompiledTransform transform);
        void AddManifest(SubmissionPackagePaths path, IEfile efile);
        /// <summary>
        /// The C# default of false is exported as an optional COM parameter.
        /// </summary>
        void AddManifest(SubmissionPackagePaths path, IEfile efile, string styleSheetUri, bool applyTWOCANonResHack = false);
        void AddManifest(SubmissionPackagePaths path, ITwEfile efile);
        void AddManifest(SubmissionPackagePaths path, ITwEfile efile, string styleSheetUri);
        void AddManifest(SubmissionPackagePaths path, ITwEfile efile, XslCompiledTransform transform);

        void AddAttachment(string attachmentFileName);
        void AddAttachment(string attachmentFileName, byte[] attachmentZip);
        void AddAttachment(IBinaryAttachment attachment);

        /// <summary>
        /// These overloads mirror AddAttachment for federal attachments. StateSubmissionPackage
        /// keeps those attachments separately and reports them through IrsAttachments.
        /// </summary>
        void AddFederalAttachment(string attachmentFileName);
        void AddFederalAttachment(string attachmentFileName, byte[] attachmentZip);
        void AddFederalAttachment(IBinaryAttachment attachment);

        XmlDocument SubmissionManifest { get; }
        
        IEfile Efile { get; }

        /// <summary>
        /// In StateSubmissionPackage, Efile is the state e-file and IrsEfile is the federal one.
        /// </summary>
        IEfile IrsEfile { get; }

        IBinaryAttachmentCollection Attachments { get; }

        IBinaryAttachmentCollection IrsAttachments { get; }

        void Build();
        void Build(string submissionPackageFileName);
        byte[] ToByteArray();
    }
}
