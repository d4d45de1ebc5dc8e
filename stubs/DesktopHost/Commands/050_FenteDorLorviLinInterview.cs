// DesktopHost command for 050_FenteDorLorviLinInterview: the client interview wizard.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FenteDor.LorviLin.Interview;
using FenteDor.LorviLin.JFileEncryption;

namespace DesktopHost
{
    /// <summary>
    /// Interview as the desktop program runs it: it exports the open return to
    /// Export\I.&lt;year digit&gt;.&lt;base-32 TIN&gt;.exp in the working folder, calls CreateInterview
    /// and removes the forms it returns. Options stand in for the user, one after another on the
    /// window in front (the wizard, or a message or dialog it opened): --press TEXT (a button, by
    /// its text: "Next &gt;", "&lt; Previous", "Finish", "Yes", "OK"; or a picture, by its accessible
    /// name: an income row's delete picture is named after its type, e.g. W2), --go KEY (a screen of the left
    /// menu, e.g. DC or FINISH_SCREEN), --type NAME=TEXT (types into a box, named or by its
    /// accessible description, then leaves it; the boxes that changed with it are printed),
    /// --check NAME (a radio button or check box), --shot FILE.png (a picture of the window).
    /// Left open after the last option, the wizard is closed as the user would close it.
    /// </summary>
    public static class LorviLinInterviewCommands
    {
        /// <summary>Interview TRAINING EFIN TIN STATES [--export RETURN.xml] [options]</summary>
        public static int Interview(string[] args)
        {
            var positional = new List<string>();
            var actions = new Queue<KeyValuePair<string, string>>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--export")
                    Export(args[++i], args[2]);
                else if (args[i].StartsWith("--"))
                    actions.Enqueue(new KeyValuePair<string, string>(args[i], args[++i]));
                else
                    positional.Add(args[i]);
            }
            File.Delete(InterviewFile(positional[2])); // the last run's, taken into the return
            var timer = new Timer { Interval = 400 };
            timer.Tick += (s, e) => Act(actions, timer);
            timer.Start();
            ILorviLinInterview interview = new LorviLinInterview();
            string formsToRemove = interview.CreateInterview(bool.Parse(positional[0]), positional[1], positional[2], positional[3]);
            timer.Stop();
            Console.WriteLine("forms to remove: " + formsToRemove);
            PrintInterviewFile(positional[2]);
            return 0;
        }

        /// <summary>The return's export, named as CreateInterview looks for it (year digit 5: the part's SingleDigitYear).</summary>
        private static void Export(string file, string tin)
        {
            Directory.CreateDirectory("Export");
            string path = Path.Combine("Export", "I.5." + MainForm.EncodeTinToBase32(tin.Replace("-", string.Empty)) + ".exp");
            File.Copy(file, path, true);
            Console.WriteLine("exported " + file + " as " + path);
        }

        /// <summary>The interview file the finish wrote into the Import folder, decrypted (the current year of 051, the part's FourDigitYear).</summary>
        private static void PrintInterviewFile(string tin)
        {
            string file = InterviewFile(tin);
            tin = tin.Replace("-", string.Empty);
            if (!File.Exists(file))
            {
                Console.WriteLine("no interview file written");
                return;
            }
            string passPhrase = new JFileEncryptor().GeneratePassphrase(tin, "Individual", TaxYearSettings.Current.Year, string.Empty);
            byte[] plain = new JFileCipher().Decrypt(passPhrase, File.ReadAllBytes(file), "1", 1);
            Console.WriteLine("wrote " + file + ":");
            Console.Write(Encoding.UTF8.GetString(plain));
        }

        private static string InterviewFile(string tin) =>
            Path.Combine(MainForm.DataDir, "I.5." + MainForm.EncodeTinToBase32(tin.Replace("-", string.Empty)) + ".int");

        private static void Act(Queue<KeyValuePair<string, string>> actions, Timer timer)
        {
            var window = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
            if (window == null)
                return;
            if (actions.Count == 0)
            {
                timer.Stop();
                Console.WriteLine("closed " + window.Text);
                window.Close();
                return;
            }
            var screen = Screens.All(window).OfType<FenteDor.LorviLin.Interview.UI.Screens.TitleInterviewPanel>().FirstOrDefault();
            if (screen != null)
                Console.WriteLine("screen " + screen.GetType().Name + ": " + screen.Title.Trim().Replace(Environment.NewLine, " "));
            var action = actions.Dequeue();
            var controls = Screens.All(window).ToList();
            Control Find(string name) => controls.First(c => c.Name == name || c.AccessibleDescription == name);
            switch (action.Key)
            {
                case "--press":
                    var pressed = controls.Where(c => c.Visible && (c is Button && c.Text == action.Value || c.AccessibleName == action.Value)).Last();
                    Console.WriteLine(window.Text + ": pressed " + action.Value + Describe(window));
                    if (pressed is Button button) button.PerformClick(); else Raise(pressed, "OnClick", EventArgs.Empty);
                    break;
                case "--go":
                    Console.WriteLine(window.Text + ": menu " + action.Value);
                    LorviLinInterview.mainForm.setActivePanel(action.Value);
                    break;
                case "--type":
                    string[] nameText = action.Value.Split(new[] { '=' }, 2);
                    var box = Find(nameText[0]);
                    var before = controls.OfType<TextBoxBase>().ToDictionary(c => c, c => c.Text);
                    box.Text = nameText[1];
                    Console.WriteLine(window.Text + ": typed " + nameText[1] + " into " + nameText[0]);
                    // Left after this tick: what leaving opens (a dialog) waits for the next options. Left only so: a box
                    // given the focus is left again by the next option's focus or screen, inside a tick no option answers.
                    box.BeginInvoke(() =>
                    {
                        Raise(box, "OnValidating", new CancelEventArgs());
                        Raise(box, "OnLeave", EventArgs.Empty);
                        foreach (var changed in before.Where(c => c.Key != box && c.Key.Text != c.Value))
                            Console.WriteLine("  " + changed.Key.Name + " became " + changed.Key.Text);
                    });
                    break;
                case "--check":
                    var check = Find(action.Value);
                    if (check is RadioButton radio) radio.Checked = true; else ((CheckBox)check).Checked = true;
                    Console.WriteLine(window.Text + ": checked " + action.Value);
                    break;
                case "--shot":
                    Screens.Shot(window, action.Value);
                    Console.WriteLine(window.Text + ": picture " + action.Value);
                    break;
            }
        }

        /// <summary>The texts of a message or dialog, so the output shows what it asked.</summary>
        private static string Describe(Form window)
        {
            if (window == LorviLinInterview.mainForm)
                return string.Empty;
            var texts = Screens.All(window).Where(c => c is Label || c is TextBox).Select(c => c.Text).Where(t => t.Length > 0);
            return " (" + (Screens.MessageText(window) ?? string.Join(" / ", texts)) + ")";
        }

        /// <summary>What the user's leaving a box raises (validation, then Leave).</summary>
        private static void Raise(Control control, string method, EventArgs e) =>
            typeof(Control).GetMethod(method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(control, new object[] { e });
    }
}
