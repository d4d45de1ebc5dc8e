/*
 * Parses and prints each non-blank, trimmed name line inside a temporary AppDomain that reads the
 * given configuration file.
 */
using System;
using System.IO;

namespace DesktopHost
{
    public static class FenteDorTaxesCommands
    {
        /// <summary>
        /// TaxFileProperties config-file names-file: parses each file name (one a line) as the
        /// desktop program does, under the fileTypeRules / packageTypeRules sections of the config.
        /// </summary>
        public static int TaxFileProperties(string[] args)
        {
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = Path.GetFullPath(args[0]) };
            var domain = AppDomain.CreateDomain("TaxFileProperties", null, setup);
            domain.SetData("names", File.ReadAllLines(args[1]));
            domain.DoCallBack(PrintTaxFileProperties);
            AppDomain.Unload(domain);
            return 0;
        }

        static void PrintTaxFileProperties()
        {
            foreach (string name in (string[])AppDomain.CurrentDomain.GetData("names"))
            {
                if (name.Trim().Length == 0) continue;
                var properties = FenteDor.Taxes.TaxFileProperties.Parse(name.Trim());
                Console.WriteLine("{0}: fileType={1} package={2} isEfile={3} agency={4}",
                    properties.Filename, properties.FileType, properties.Package.Name, properties.IsEfile, properties.Agency);
            }
        }
    }
}
