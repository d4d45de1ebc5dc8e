using System;
using CA.Business.Default;
using Sollavo.Taxes.ElectronicFiling;

namespace DesktopHost
{
    /// <summary>
    /// The CA business plug-in (CA.Business.Default.Submission.dll) is not created by the desktop
    /// program: the packager loads it from Control/MeF/Packager/Plugins. Its job runs through 037's
    /// command: SubmissionPackage examples/001_CABusinessDefault/submission.xml.
    /// </summary>
    public static class CaBusinessDefaultCommands
    {
        /// <summary>
        /// CaBusinessEfile input.xml: the CA business e-file that the plug-in builds its manifest from
        /// (CaBusinessDefaultEfile over the input's efile, as CaBusinessDefault.AddManifest makes it),
        /// read as the desktop program reads it, through its COM interface ICABusinessEfile.
        /// </summary>
        public static int CaBusinessEfile(string[] args)
        {
            ICABusinessEfile efile = new CaBusinessDefaultEfile(SubmissionInput.Read(args[0]).Efile);
            Console.WriteLine("SubmissionId: {0}", efile.SubmissionId);
            Console.WriteLine("EFIN: {0}", efile.EFIN);
            Console.WriteLine("GovernmentCode: {0}", efile.GovernmentCode);
            Console.WriteLine("SubmissionType: {0}", efile.SubmissionType);
            Console.WriteLine("TaxYear: {0}", efile.TaxYear);
            Console.WriteLine("SubmissionCategory: {0}", efile.SubmissionCategory);
            Console.WriteLine("CABusinessEntityId: {0}", efile.CABusinessEntityId);
            Console.WriteLine("NameControl: {0}", efile.NameControl);
            Console.WriteLine("IRSSubmissionId: {0}", efile.IRSSubmissionId);
            return 0;
        }
    }
}
