using System;
using System.IO;
using FenteDor.LorviLin.Reports;

namespace DesktopHost
{
    public static class LorviLinReportsCommands
    {
        /// <summary>
        /// SelectReport installFolder package reportType TIN userName training autoPrint: lays the
        /// installation's report files (Control/, Programs/, setup.N) beside the program, where the
        /// reports part reads them, and runs the report as the desktop program does. With autoPrint
        /// the report goes to the printer (standard output); otherwise its screens are shown.
        /// </summary>
        public static int SelectReport(string[] args)
        {
            string install = Path.GetFullPath(args[0]);
            foreach (var file in Directory.GetFiles(install, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file.Substring(install.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }
            IReportInterface reports = new LorviLinReports();
            bool cancelled = reports.SelectReport(args[1], args[2], args[3], args[4], bool.Parse(args[5]), bool.Parse(args[6]));
            Console.WriteLine("cancelled: " + cancelled);
            return 0;
        }
    }
}
