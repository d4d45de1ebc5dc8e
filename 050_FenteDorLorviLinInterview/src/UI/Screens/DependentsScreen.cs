using System;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;

using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.Properties;


namespace FenteDor.LorviLin.Interview.UI.Screens
{
    public partial class DependentsScreen: TitleInterviewPanel
    {
        public const string SCREEN_KEY = "DEPENDENTS_SCREEN";
        private Dependents data;
        // True once a single filer got the default "Yes"; later visits keep the answer given.
        private bool singleDefaultGiven;

        public DependentsScreen()
            : base()
        {
            InitializeComponent();
        }

        public override XMLBean Data
        {
            get
            {
                // Rebuilt from the radio button on every read, so callers get the current answer
                // rather than the last value set, and the cached field is replaced.
                data = new Dependents(MainForm.DataDir);
                data.AnyDependents = this.rbAnyDependentsYes.Checked;

                return data;
            }
            set
            {
                // Setting a button's Checked raises CheckedChanged, so loading saved data also
                // adds or removes the dependent-list menu item.
                data = (Dependents) value;

                if (data.AnyDependents)
                {
                    this.rbAnyDependentsYes.Checked = true;
                }
                else
                {
                    this.rbAnyDependentsNo.Checked = true;
                }
            }
        }

        public override void onActivate()
        {
            int filingStatus = ((FilingStatus)MainForm.FilingStatusScreen.Data).ClientFilingStatus;

            loadScreen(filingStatus);
        }

        //Name: LoadScreen
        // Purpose: Checks to see if dependents screen has been filed if filing status was married filing seperate and default yes if single.
        // Param: filing status stored in the filing status screen page.
        private void loadScreen(int filingStatus)
        {
            // Default to "Yes" for Single filing status:
            if(filingStatus == (int)FilingStatus.ASFilingStatus.Single)
            {
                if (!singleDefaultGiven)
                    rbAnyDependentsYes.Checked = true;
                singleDefaultGiven = true;
            }
            // Copy "Yes" for Married Filing Separately:
            else if(filingStatus == (int)FilingStatus.ASFilingStatus.MarriedFilingSeperate)
            {

                // Only a saved yes is copied. Otherwise, and for other filing statuses, the
                // current selection stays as it is.
                if (((Dependents)MainForm.DependentsScreen.Data).AnyDependents == true)
                {
                    rbAnyDependentsYes.Checked = true;
                }
            }

            StringBuilder htmlTitle = new StringBuilder();

            htmlTitle.AppendLine("Now let's look at dependents. Generally a dependent is someone");
            htmlTitle.AppendLine("whom you support.");

            Title = htmlTitle.ToString();
        }

        //Name: rbAnyDependentsYes_CheckedChanged
        // Purpose: Adds/Remove the menu item dependent
        private void rbAnyDependentsYes_CheckedChanged(object sender, EventArgs e)
        {
            // Selecting No unchecks Yes, which raises this event with Checked false, so this
            // handler covers both answers.
            if (((RadioButton)sender).Checked == true)
            {
                MainForm.LeftMenu.insertMenuAt("DEPENDENT_LIST_SCREEN", MainForm_msg.DEPENDENT_LIST_MENU,
                                                7);
                MainForm.LeftMenu.setupMenu();
                // Next and previous follow this order, so the list step sits between this screen
                // and income types.
                MainForm.setMenuLinks(new string[] { SCREEN_KEY, "DEPENDENT_LIST_SCREEN", "TYPES_OF_INCOME_SCREEN" });
            }
            else
            {
                MainForm.LeftMenu.removeMenu("DEPENDENT_LIST_SCREEN");
                MainForm.LeftMenu.setupMenu();
                MainForm.setMenuLinks(new string[] { SCREEN_KEY, "TYPES_OF_INCOME_SCREEN" });
            }
        }

        //Name: btnHelpMe_Click
        // Purpose: Opens the dependent assistant tool.
        private void btnHelpMe_Click(object sender, EventArgs e)
        {
            // The resource string is opened by the shell's default handler.
            Process.Start(@Resources.IrsDependentAssistant);
        }

        private void rbAnyDependentsNo_CheckedChanged(object sender, EventArgs e)
        {

        }
    }
}
