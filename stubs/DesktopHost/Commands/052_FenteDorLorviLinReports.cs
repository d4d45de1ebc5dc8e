using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FenteDor.LorviLin.Reports;

namespace DesktopHost
{
    public static class LorviLinReportsCommands
    {
        /// <summary>
        /// SelectReport installFolder package reportType TIN userName training autoPrint [options]:
        /// lays the installation's report files (Control/, Programs/, setup.N) beside the program,
        /// where the reports part reads them, and runs the report as the desktop program does. With
        /// autoPrint the report goes to the printer (standard output); otherwise its screens are
        /// shown. Options stand in for the user, one after another on the screen in front (the
        /// label criteria, the report viewer, a message): --type NAME=TEXT (types into a box, by
        /// name: copiesTextBox, startRowTextBox, ...), --press TEXT (a button by its text: &amp;Store,
        /// &amp;Print, OK). Left open after the last option, the screen is closed; with no options
        /// the screens wait for the user.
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
            var actions = new Queue<string[]>();
            for (int i = 7; i + 1 < args.Length; i += 2)
                actions.Enqueue(new[] { args[i], args[i + 1] });
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) => Act(actions);
            if (actions.Count > 0)
                timer.Start();
            IReportInterface reports = new LorviLinReports();
            bool cancelled = reports.SelectReport(args[1], args[2], args[3], args[4], bool.Parse(args[5]), bool.Parse(args[6]));
            timer.Stop();
            Console.WriteLine("cancelled: " + cancelled);
            return 0;
        }

        private static void Act(Queue<string[]> actions)
        {
            var window = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
            if (window == null)
                return;
            if (window is ReportViewer viewer)
                Console.WriteLine(viewer.Text + ": " + viewer.twCrystalReportViewer.PageText);
            if (actions.Count == 0 || window is ReportViewer)
            {
                var message = Screens.MessageText(window);
                Console.WriteLine("closed " + window.Text + (message == null ? string.Empty : ": " + message));
                window.Close();
                return;
            }
            var action = actions.Dequeue();
            var controls = Screens.All(window).ToList();
            if (action[0] == "--type")
            {
                string[] nameText = action[1].Split(new[] { '=' }, 2);
                controls.First(c => c.Name == nameText[0]).Text = nameText[1];
                Console.WriteLine(window.Text + ": typed " + nameText[1] + " into " + nameText[0]);
            }
            else
            {
                Console.WriteLine(window.Text + ": pressed " + action[1]);
                // Clicked once this tick is over, so the timer goes on in the screen the click opens.
                // What the click throws is shown, as the desktop program's error dialog would.
                window.BeginInvoke(() =>
                {
                    try { controls.OfType<Button>().First(b => b.Text == action[1]).PerformClick(); }
                    catch (Exception e) { Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message); }
                });
            }
        }
    }
}
