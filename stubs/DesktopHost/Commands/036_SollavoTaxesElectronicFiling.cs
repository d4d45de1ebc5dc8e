using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Sollavo.Taxes.ElectronicFiling;
using Sollavo.Taxes.ElectronicFiling.ZipArchiver;

namespace DesktopHost
{
    /// <summary>
    /// What the desktop program hands the e-file parts, read from an input file:
    /// &lt;Submission agencyId returnKind package&gt; holding &lt;Efile file="return.xml"&gt; (its children set
    /// the TwEfile members of the same name), &lt;Attachment file DocumentName DocumentType Description/&gt;,
    /// &lt;FederalAttachment .../&gt; (the same, for the federal return) and &lt;FederalEfiles folder/&gt;.
    /// Paths are relative to the input file.
    /// </summary>
    public class SubmissionInput
    {
        public string AgencyId, ReturnKind, Package, FederalEfilesFolder;
        public TwEfile Efile = new TwEfile();
        public BinaryAttachmentCollection Attachments = new BinaryAttachmentCollection();
        public BinaryAttachmentCollection FederalAttachments = new BinaryAttachmentCollection();

        public static SubmissionInput Read(string path)
        {
            var root = XElement.Load(path);
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            var input = new SubmissionInput { AgencyId = (string)root.Attribute("agencyId"), ReturnKind = (string)root.Attribute("returnKind"), Package = (string)root.Attribute("package") };
            var efile = root.Element("Efile");
            input.Efile.Data = File.ReadAllBytes(Path.Combine(dir, (string)efile.Attribute("file")));
            foreach (var member in efile.Elements())
            {
                var property = typeof(TwEfile).GetProperty(member.Name.LocalName);
                property.SetValue(input.Efile, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(member.Value));
            }
            input.Efile.AddStateChoiceItemElements();
            foreach (var attachment in root.Elements("Attachment").Concat(root.Elements("FederalAttachment")))
            {
                (attachment.Name == "Attachment" ? input.Attachments : input.FederalAttachments).Add(new BinaryAttachment { DocumentName = (string)attachment.Attribute("DocumentName"), DocumentType = (string)attachment.Attribute("DocumentType"), Description = (string)attachment.Attribute("Description"), Data = File.ReadAllBytes(Path.Combine(dir, (string)attachment.Attribute("file"))) });
            }
            var federal = root.Element("FederalEfiles");
            if (federal != null)
            {
                input.FederalEfilesFolder = Path.Combine(dir, (string)federal.Attribute("folder")) + Path.DirectorySeparatorChar;
            }
            return input;
        }

        /// <summary>Prints each entry of a submission package and the text of its manifests.</summary>
        public static void PrintPackage(byte[] package)
        {
            var zip = new ZipArchiveExtractor(new MemoryStream(package));
            Console.WriteLine("package: {0} bytes, {1} entries", package.Length, zip.ArchiveEntryFileNames.Count);
            foreach (var name in zip.ArchiveEntryFileNames)
            {
                Console.WriteLine("  {0} ({1} bytes)", name, zip.GetFileBytes(name).Length);
            }
            foreach (var name in zip.ArchiveEntryFileNames.Where(n => n.EndsWith("manifest.xml")))
            {
                Console.WriteLine(name + ":");
                Console.WriteLine(Encoding.UTF8.GetString(zip.GetFileBytes(name)));
            }
        }
    }

    public static class ElectronicFilingCommands
    {
        /// <summary>
        /// SubmissionPackageBuilder input.xml outdir: the older packager (SubmissionPackageBuilderFactory):
        /// manifest and return, the federal copy found in the input's FederalEfiles folder, the
        /// attachments; writes outdir/&lt;SubmissionId&gt;.zip and prints it.
        /// </summary>
        public static int SubmissionPackageBuilder(string[] args)
        {
            var input = SubmissionInput.Read(args[0]);
            var builder = new SubmissionPackageBuilderFactory().CreateSubmissionPackage();
            builder.AddEfileToSubmissionPackage(SubmissionPackagePaths.xml, input.Efile);
            if (input.FederalEfilesFolder != null)
            {
                input.Efile.GetStateRequiredFederalEfile(input.FederalEfilesFolder);
                builder.AddFederalEfileCopy(input.Efile.FederalCopyBytes);
            }
            builder.AddBinaryAttachmentsToSubmissionPackage(SubmissionPackagePaths.attachment, input.Attachments);
            Directory.CreateDirectory(args[1]);
            string fileName = input.Efile.SubmissionId + ".zip";
            builder.BuildSubmissionPackage(Path.GetFullPath(args[1]) + Path.DirectorySeparatorChar, fileName);
            Console.WriteLine("wrote " + Path.Combine(args[1], fileName));
            SubmissionInput.PrintPackage(File.ReadAllBytes(Path.Combine(args[1], fileName)));
            return 0;
        }

        /// <summary>
        /// StateRequiredFederalEfile input.xml folder: TwEfile.GetStateRequiredFederalEfile over a
        /// folder of federal e-files, for the input's tax year, TIN and package.
        /// </summary>
        public static int StateRequiredFederalEfile(string[] args)
        {
            var efile = SubmissionInput.Read(args[0]).Efile;
            efile.GetStateRequiredFederalEfile(Path.GetFullPath(args[1]) + Path.DirectorySeparatorChar);
            Console.WriteLine("federal copy ({0} bytes):", efile.FederalCopyBytes.Length);
            Console.WriteLine(Encoding.UTF8.GetString(efile.FederalCopyBytes));
            return 0;
        }
    }
}
