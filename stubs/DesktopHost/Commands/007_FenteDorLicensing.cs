using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using FenteDor.Licensing;

namespace DesktopHost
{
    /// <summary>
    /// The licence calls the desktop program makes: it creates LicenseManagerBuilder, asks it for a
    /// manager (store "plain": the common application data folder; "dual": that and the
    /// SoftwareLicense folder beside the program) on its feature-map file, and calls the manager.
    /// The host runs in the feature-map file's folder, as the desktop program runs in its own.
    /// Each licence that comes back is printed with every feature the map file names.
    /// </summary>
    public static class FenteDorLicensingCommands
    {
        private static string[] _features;

        private static ILicenseManager CreateManager(string store, string featureMapFile)
        {
            featureMapFile = Path.GetFullPath(featureMapFile);
            _features = XDocument.Load(featureMapFile).Root.Elements("Feature").Select(f => (string)f.Attribute("Name")).ToArray();
            Environment.CurrentDirectory = Path.GetDirectoryName(featureMapFile);
            ILicenseManagerBuilder builder = new LicenseManagerBuilder();
            return store == "dual" ? builder.CreateDualStoreLicenseManager(featureMapFile) : builder.CreateLicenseManager(featureMapFile);
        }

        private static void Print(ILicenseInfo license)
        {
            Console.WriteLine("IsValid={0} AuthorizationCode='{1}' ClientId={2} Key='{3}' Features: {4}",
                license.IsValid(), license.AuthorizationCode, license.ClientId, license.Key,
                string.Join(" ", _features.Select(f => f + "=" + (license.IsFeatureEnabled(f) ? "on" : "off"))));
        }

        /// <summary>LicenseDecode plain|dual FeatureMapFile AuthorizationCode Key</summary>
        public static int LicenseDecode(string[] args)
        {
            Print(CreateManager(args[0], args[1]).Decode(args[2], args[3]));
            return 0;
        }

        /// <summary>LicenseRegister plain|dual FeatureMapFile Context AuthorizationCode Key: then lists the context's licences.</summary>
        public static int LicenseRegister(string[] args)
        {
            var manager = CreateManager(args[0], args[1]);
            Print(manager.RegisterLicense(args[3], args[2], args[4]));
            return PrintAll(manager, args[2]);
        }

        /// <summary>LicenseExisting plain|dual FeatureMapFile Context AuthorizationCode</summary>
        public static int LicenseExisting(string[] args)
        {
            Print(CreateManager(args[0], args[1]).GetExistingLicense(args[3], args[2]));
            return 0;
        }

        /// <summary>LicenseList plain|dual FeatureMapFile Context</summary>
        public static int LicenseList(string[] args)
        {
            return PrintAll(CreateManager(args[0], args[1]), args[2]);
        }

        private static int PrintAll(ILicenseManager manager, string context)
        {
            var licenses = manager.GetAllLicenses(context);
            Console.WriteLine("{0} licence(s) in context '{1}'", licenses.Count, context);
            for (int i = 0; i < licenses.Count; i++)
            {
                Print(licenses[i]);
            }
            return 0;
        }
    }
}
