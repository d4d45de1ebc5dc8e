using System;
using System.IO;
using Sollavo.Taxes.ElectronicFiling;
using Sollavo.Taxes.ElectronicFiling.SubmissionPackager.Core;

namespace DesktopHost
{
    public static class SubmissionPackagerCommands
    {
        /// <summary>
        /// SubmissionPackage input.xml [out.zip]: a package through SubmissionPackagerCorePackageFactory
        /// for the input's agency, return kind and package (a plug-in from Control/MeF/Packager/Plugins
        /// where one matches, else the federal or state default): manifest, return, the federal copy
        /// from the input's FederalEfiles folder, attachments; prints the packager and the package.
        /// </summary>
        public static int SubmissionPackage(string[] args)
        {
            var input = SubmissionInput.Read(args[0]);
            string output = args.Length > 1 ? Path.GetFullPath(args[1]) : null;
            // The desktop program runs in its install folder, which holds Control/MeF/Packager.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            var package = new SubmissionPackagerCorePackageFactory().GetSubmissionPackage(input.AgencyId, input.ReturnKind, input.Package);
            Console.WriteLine("packager: {0} ({1})", package.SubmissionPackageTypeKey, package.SubmissionPackage.GetType().FullName);
            package.AddManifest(SubmissionPackagePaths.ManifestRootPath, (ITwEfile)input.Efile);
            package.AddEfile(SubmissionPackagePaths.EfileRootPath, (ITwEfile)input.Efile);
            if (input.FederalEfilesFolder != null)
            {
                input.Efile.GetStateRequiredFederalEfile(input.FederalEfilesFolder);
                package.AddEfile(SubmissionPackagePaths.IrsRootPath, input.Efile.IRSSubmissionId, input.Efile.FederalCopyBytes);
            }
            foreach (var attachment in input.Attachments)
            {
                package.AddAttachment(attachment);
            }
            var bytes = package.ToByteArray();
            if (output != null)
            {
                File.WriteAllBytes(output, bytes);
                Console.WriteLine("wrote " + output);
            }
            SubmissionInput.PrintPackage(bytes);
            return 0;
        }
    }
}
