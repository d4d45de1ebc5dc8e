using System;
using System.IO;
using System.Linq;
using System.Xml.Xsl;
using Sollavo.Taxes.ElectronicFiling;
using Sollavo.Taxes.ElectronicFiling.SubmissionPackager.Core;

namespace DesktopHost
{
    public static class SubmissionPackagerCommands
    {
        /// <summary>
        /// SubmissionPackage input.xml [out.zip] [-transforms folder [-compiled]]: a package through
        /// SubmissionPackagerCorePackageFactory for the input's agency, return kind and package (a plug-in
        /// from Control/MeF/Packager/Plugins where one matches, else the federal or state default):
        /// manifest, return, the federal copy from the input's FederalEfiles folder, attachments and
        /// federal attachments; Build writes out.zip; prints the packager and the package. With
        /// -transforms, XmlTransformerHelper looks in the folder for the package's
        /// &lt;agency&gt;.&lt;classification&gt;.&lt;return kind&gt;.Submission.Manifest.xslt and .Efile.xslt, and the
        /// manifest and return are added through the style-sheet overloads, or with -compiled through
        /// the XslCompiledTransform ones.
        /// </summary>
        public static int SubmissionPackage(string[] args)
        {
            var input = SubmissionInput.Read(args[0]);
            var options = args.Skip(1).ToList();
            bool compiled = options.Remove("-compiled");
            int transformsAt = options.IndexOf("-transforms");
            IXmlTransformerHelper transforms = null;
            if (transformsAt >= 0)
            {
                transforms = new XmlTransformerHelper(Path.GetFullPath(options[transformsAt + 1]));
                options.RemoveRange(transformsAt, 2);
            }
            string output = options.Count > 0 ? Path.GetFullPath(options[0]) : null;
            // The desktop program runs in its install folder, which holds Control/MeF/Packager.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            var package = new SubmissionPackagerCorePackageFactory().GetSubmissionPackage(input.AgencyId, input.ReturnKind, input.Package);
            Console.WriteLine("packager: {0} ({1})", package.SubmissionPackageTypeKey, package.SubmissionPackage.GetType().FullName);
            var efile = (ITwEfile)input.Efile;
            string manifestXslt = transforms != null && transforms.DoesManifestTransformExist(input.AgencyId, input.Package, input.ReturnKind)
                ? transforms.GetManifestTransformFileName(input.AgencyId, input.Package, input.ReturnKind) : null;
            string efileXslt = transforms != null && transforms.DoesEfileTransformExist(input.AgencyId, input.Package, input.ReturnKind)
                ? transforms.GetEfileTransformFileName(input.AgencyId, input.Package, input.ReturnKind) : null;
            if (manifestXslt == null)
            {
                package.AddManifest(SubmissionPackagePaths.ManifestRootPath, efile);
            }
            else if (compiled)
            {
                package.AddManifest(SubmissionPackagePaths.ManifestRootPath, efile, Compile(manifestXslt));
            }
            else
            {
                package.AddManifest(SubmissionPackagePaths.ManifestRootPath, efile, manifestXslt);
            }
            if (efileXslt == null)
            {
                package.AddEfile(SubmissionPackagePaths.EfileRootPath, efile);
            }
            else if (compiled)
            {
                package.AddEfile(SubmissionPackagePaths.EfileRootPath, efile, Compile(efileXslt));
            }
            else
            {
                package.AddEfile(SubmissionPackagePaths.EfileRootPath, efile, efileXslt);
            }
            if (transforms != null)
            {
                Console.WriteLine("manifest transform: {0}", manifestXslt ?? "none");
                Console.WriteLine("efile transform: {0}", efileXslt ?? "none");
            }
            if (input.FederalEfilesFolder != null)
            {
                input.Efile.GetStateRequiredFederalEfile(input.FederalEfilesFolder);
                package.AddEfile(SubmissionPackagePaths.IrsRootPath, input.Efile.IRSSubmissionId, input.Efile.FederalCopyBytes);
            }
            foreach (var attachment in input.Attachments)
            {
                package.AddAttachment(attachment);
            }
            foreach (var attachment in input.FederalAttachments)
            {
                package.AddFederalAttachment(attachment);
            }
            if (output != null)
            {
                package.Build(output);
                Console.WriteLine("wrote " + output);
            }
            SubmissionInput.PrintPackage(package.ToByteArray());
            return 0;
        }

        private static XslCompiledTransform Compile(string styleSheet)
        {
            var transform = new XslCompiledTransform();
            transform.Load(styleSheet);
            return transform;
        }
    }
}
