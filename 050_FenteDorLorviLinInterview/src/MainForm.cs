using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.Properties;
using FenteDor.LorviLin.Interview.UI.Screens;
using FenteDor.LorviLin.JFileEncryption;

namespace FenteDor.LorviLin.Interview
{
    /// <summary>
    /// The interview wizard: the left menu of screens, the active screen beside it, and the links
    /// that Next and Previous follow. The screens are filled from the client's return (Client) and
    /// made when first shown. Finish writes the client's answers as their beans' J-file lines (the
    /// sections read from the return, then the menu's screens) into the encrypted interview file of
    /// the Import folder, and closes the wizard.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>The folder of the interview's files: the Import folder beside the program.</summary>
        public static string DataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Import");

        /// <summary>The menu the wizard starts with; the states follow the chosen full-year states.</summary>
        private static readonly string[] SCREENS = { FilingStatusScreen.SCREEN_KEY, LocationScreen.SCREEN_KEY,
            SpecialProcessingScreen.SCREEN_KEY, DependentsScreen.SCREEN_KEY, TypesOfIncomeScreen.SCREEN_KEY,
            MedicalExpensesScreen.SCREEN_KEY, MovingExpensesScreen.SCREEN_KEY, IRAContributionsScreen.SCREEN_KEY,
            StudentLoanInterestScreen.SCREEN_KEY, SelectStatesScreen.SCREEN_KEY, FinishScreen.SCREEN_KEY };

        private readonly Dictionary<string, TitleInterviewPanel> panels = new Dictionary<string, TitleInterviewPanel>();
        private readonly Dictionary<string, string> nextLinks = new Dictionary<string, string>();
        private readonly Dictionary<string, string> previousLinks = new Dictionary<string, string>();
        private readonly Panel content = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
        private Client client;
        private string activeKey;

        public MainForm()
        {
            Text = "Client Interview";
            ClientSize = new Size(760, 480);
            StartPosition = FormStartPosition.CenterScreen;
            LeftMenu = new LeftMenu(this) { Dock = DockStyle.Left, Width = 190 };
            Controls.Add(content);
            Controls.Add(LeftMenu);
        }

        public LeftMenu LeftMenu { get; private set; }

        public FilingStatusScreen FilingStatusScreen
        {
            get { return (FilingStatusScreen)getPanel(FilingStatusScreen.SCREEN_KEY); }
        }

        public DependentsScreen DependentsScreen
        {
            get { return (DependentsScreen)getPanel(DependentsScreen.SCREEN_KEY); }
        }

        private TitleInterviewPanel ActivePanel
        {
            get { return activeKey == null ? null : panels[activeKey]; }
        }

        public static string EncodeTinToBase32(string tin)
        {
            return JFileEncryptor.EncodeTinToBase32(tin);
        }

        /// <summary>The answers of a dependent's detail screen, or null when it has none.</summary>
        public XMLBean getDependent(string key)
        {
            TitleInterviewPanel panel = getPanel(key);
            return panel == null ? null : panel.Data;
        }

        /// <summary>Links each key to the ones before and after it.</summary>
        public void setMenuLinks(string[] keys)
        {
            for (int i = 0; i < keys.Length; i++)
            {
                if (i > 0)
                {
                    previousLinks[keys[i]] = keys[i - 1];
                }
                if (i < keys.Length - 1)
                {
                    nextLinks[keys[i]] = keys[i + 1];
                }
            }
        }

        /// <summary>Shows the screen of a key; a key with no screen changes nothing.</summary>
        public void setActivePanel(string key)
        {
            TitleInterviewPanel panel = getPanel(key);
            if (panel == null)
            {
                return;
            }
            content.Controls.Clear();
            content.Controls.Add(panel);
            activeKey = key;
            LeftMenu.markActive(key);
            panel.onActivate();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            client = new Client();
            foreach (string key in SCREENS)
            {
                LeftMenu.insertMenuAt(key, menuText(key), int.MaxValue);
            }
            foreach (string state in new[] { InterviewVariables.FullYear1, InterviewVariables.FullYear2 })
            {
                if (!string.IsNullOrEmpty(state))
                {
                    LeftMenu.insertMenuBefore(state, state, FinishScreen.SCREEN_KEY);
                }
            }
            LeftMenu.setupMenu();
            setActivePanel(SCREENS[0]);
        }

        /// <summary>Next: the screen may refuse; from the last screen it finishes.</summary>
        internal void moveNext()
        {
            if (!ValidateChildren() || !ActivePanel.next())
            {
                return;
            }
            if (activeKey == FinishScreen.SCREEN_KEY)
            {
                finish();
                return;
            }
            follow(nextLinks);
        }

        internal void movePrevious()
        {
            if (ActivePanel.previous())
            {
                follow(previousLinks);
            }
        }

        /// <summary>Moves along the links to the next key that has a screen.</summary>
        private void follow(Dictionary<string, string> links)
        {
            string key = activeKey;
            while (links.TryGetValue(key, out key) && getPanel(key) == null)
            {
            }
            if (key != null)
            {
                setActivePanel(key);
            }
        }

        /// <summary>
        /// Writes the J-file lines of the client's sections that no screen shows (address, assets,
        /// adjustments, extra questions, as read from the return), then of every screen in the menu,
        /// in menu order (a state without a screen: the client's logic of it), as the interview file
        /// of the client's TIN ("I" and the year's digit, encrypted by JFileEncryptor into
        /// Import\I.&lt;year digit&gt;.&lt;base-32 TIN&gt;.int), then closes the wizard. Without a
        /// TIN there is no file to name, and nothing is written.
        /// </summary>
        private void finish()
        {
            StringBuilder jText = new StringBuilder();
            foreach (XMLBean section in new XMLBean[] { client.Address, client.Assets, client.Adjustments, client.ExtraQuestions })
            {
                section.generateJ(jText);
            }
            foreach (string key in new List<string>(LeftMenu.Keys))
            {
                TitleInterviewPanel panel = getPanel(key);
                XMLBean bean = panel == null ? clientState(key) : panel.Data;
                if (bean != null)
                {
                    bean.generateJ(jText);
                }
            }
            if (!string.IsNullOrEmpty(InterviewVariables.taxpayerId))
            {
                Directory.CreateDirectory(DataDir);
                string fileName = "I" + Settings.Default.SingleDigitYear + ".txt";
                File.WriteAllText(Path.Combine(DataDir, fileName), jText.ToString());
                new JFileEncryptor().CreateEncryptedJFile(InterviewVariables.taxpayerId.Replace("-", string.Empty), PackageName.Individual.Name,
                    int.Parse(Settings.Default.FourDigitYear), fileName, DataDir, true, string.Empty);
                File.Delete(Path.Combine(DataDir, fileName));
            }
            DialogResult = DialogResult.OK;
        }

        private TitleInterviewPanel getPanel(string key)
        {
            TitleInterviewPanel panel;
            if (!panels.TryGetValue(key, out panel))
            {
                XMLBean data;
                panel = createPanel(key, out data);
                if (panel == null)
                {
                    return null;
                }
                panel.MainForm = this;
                if (data != null)
                {
                    panel.Data = data;
                }
                panels[key] = panel;
            }
            return panel;
        }

        /// <summary>The screen of a key, with the client's answers it shows; a state's key is its abbreviation.</summary>
        private TitleInterviewPanel createPanel(string key, out XMLBean data)
        {
            data = null;
            switch (key)
            {
                case FilingStatusScreen.SCREEN_KEY: data = client.FilingStatus; return new FilingStatusScreen();
                case LocationScreen.SCREEN_KEY: data = client.Location; return new LocationScreen();
                case SpecialProcessingScreen.SCREEN_KEY: data = client.SpecialProcessing; return new SpecialProcessingScreen();
                case DependentsScreen.SCREEN_KEY: data = client.Dependents; return new DependentsScreen();
                case DependentListScreen.SCREEN_KEY: data = new DependentList(); return new DependentListScreen();
                case TypesOfIncomeScreen.SCREEN_KEY: data = client.TypesOfIncome; return new TypesOfIncomeScreen();
                case MedicalExpensesScreen.SCREEN_KEY: data = new MedicalExpenses(DataDir); return new MedicalExpensesScreen();
                case MovingExpensesScreen.SCREEN_KEY: data = new MovingExpenses(DataDir); return new MovingExpensesScreen();
                case IRAContributionsScreen.SCREEN_KEY: data = new IRAContributions(DataDir); return new IRAContributionsScreen();
                case StudentLoanInterestScreen.SCREEN_KEY: data = new StudentLoanInterest(DataDir); return new StudentLoanInterestScreen();
                case SelectStatesScreen.SCREEN_KEY: return new SelectStatesScreen();
                case FinishScreen.SCREEN_KEY: return new FinishScreen();
            }
            Type screen = typeof(MainForm).Assembly.GetType("FenteDor.LorviLin.Interview.UI.States." + key);
            if (screen == null)
            {
                return null;
            }
            data = clientState(key);
            return (TitleInterviewPanel)Activator.CreateInstance(screen);
        }

        /// <summary>The client's logic of a state (read from the return), or null.</summary>
        private XMLBean clientState(string key)
        {
            var state = typeof(Client).GetProperty(key + "Screen");
            return state == null ? null : (XMLBean)state.GetValue(client);
        }

        private static string menuText(string key)
        {
            return MainForm_msg.ResourceManager.GetString(key.Replace("_SCREEN", "_MENU")) ?? key;
        }
    }
}
