/*
 * Drives the interview wizard through Windows Forms from inside its own message loop, and feeds
 * records straight to state screens. The constructor makes a temporary folder with an Export
 * subfolder the working directory and points the data folder into it. Dispose restores the working
 * directory and culture and deletes the folder. Interview copies the example return into Export,
 * then a timer passes each queued step to the visible wizard. When the queue is empty the timer
 * closes the wizard, which lets the blocking CreateInterview call return.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using FenteDor.LorviLin.Interview;
using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.UI.Screens;
using Xunit;

namespace FenteDorLorviLinInterview.Tests
{
    /// <summary>
    /// The answers the screens show and give back: in the wizard on the example return, and
    /// state screens given one record after another.
    /// </summary>
    public class InterviewScreenTests : IDisposable
    {
        /// <summary>
        /// The tests change the working directory and the thread culture, so both are saved here
        /// for Dispose to restore.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "screens-" + Guid.NewGuid().ToString("N"));
        readonly string workingFolder = Directory.GetCurrentDirectory();
        readonly CultureInfo culture = Thread.CurrentThread.CurrentCulture;

        public InterviewScreenTests()
        {
            Directory.CreateDirectory(Path.Combine(folder, "Export"));
            Directory.SetCurrentDirectory(folder);
            MainForm.DataDir = Path.Combine(folder, "Import");
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = culture;
            Directory.SetCurrentDirectory(workingFolder);
            Directory.Delete(folder, true);
        }

        /// <summary>Runs the wizard on the example return, one step a tick; then closes it.</summary>
        static void Interview(params Action<MainForm>[] steps)
        {
            const string tin = "123456789";
            // The export name is built from the same TIN that is passed to CreateInterview below.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "return.xml"),
                Path.Combine("Export", "I.5." + MainForm.EncodeTinToBase32(tin) + ".exp"));
            var queue = new Queue<Action<MainForm>>(steps);
            // A Windows Forms timer ticks on the UI thread, so it runs inside the message loop
            // where CreateInterview blocks. Ticks that come before the wizard is visible do
            // nothing.
            var user = new System.Windows.Forms.Timer { Interval = 100 };
            user.Tick += (s, e) =>
            {
                var wizard = LorviLinInterview.mainForm;
                if (wizard.Visible)
                {
                    if (queue.Count > 0)
                        wizard.BeginInvoke(queue.Dequeue(), wizard);
                    else
                        wizard.Close();
                }
            };
            user.Start();
            // Blocks until the wizard closes, and only then is the timer stopped.
            new LorviLinInterview().CreateInterview(false, "12345", tin, "DC,MD");
            user.Stop();
        }

        /// <summary>
        /// Single throws when the name is missing or matches more than one control in the tree.
        /// </summary>
        static T Find<T>(Control parent, string name) where T : Control =>
            (T)parent.Controls.Find(name, true).Single();

        [Fact]
        public void SingleFilerGetsYesToDependentsOnce_TheirNoStaysOnReturn()
        {
            // Choosing Single and then opening Dependents shows Yes selected. After answering No
            // and moving on, returning shows No kept, and the dependent list is gone from the left
            // menu.
            bool firstYes = false, laterNo = false;
            List<string> menu = null;
            Interview(
                wizard => { wizard.setActivePanel("FILING_STATUS_SCREEN"); Find<RadioButton>(wizard, "rbSingle").Checked = true; },
                wizard => { wizard.setActivePanel("DEPENDENTS_SCREEN"); firstYes = Find<RadioButton>(wizard, "rbAnyDependentsYes").Checked; },
                wizard => { Find<RadioButton>(wizard, "rbAnyDependentsNo").Checked = true; wizard.setActivePanel("TYPES_OF_INCOME_SCREEN"); },
                wizard =>
                {
                    wizard.setActivePanel("DEPENDENTS_SCREEN");
                    laterNo = Find<RadioButton>(wizard, "rbAnyDependentsNo").Checked;
                    menu = wizard.LeftMenu.Keys.ToList();
                });

            Assert.True(firstYes);
            Assert.True(laterNo);
            Assert.DoesNotContain("DEPENDENT_LIST_SCREEN", menu);
        }

        [Theory]
        [InlineData("AZ", "SpouseItemized", true, false)]
        [InlineData("LA", "DateRetiredFRB", "0001-01-01", "2015-01-05")]
        [InlineData("WI", "CVOrT", 1, 0)]
        [InlineData("DC", "HouseApartmentOrRoomingHouse", 2, 0)]
        [InlineData("CA", "SpActiveMilitaryType", "National Guard", "")]
        [InlineData("LA", "AreDeafLostALimbOrIncapacitated", 1, 0)]
        public void StateScreenGivesBackTheLastRecordsAnswer(string state, string answer, object first, object last)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");  // as CreateInterview sets it
            var assembly = typeof(MainForm).Assembly;
            // The screen and logic types are found by name from the state code; for example, "AZ"
            // gives UI.States.AZ and Logic.States.AZLogic.
            var screen = (TitleInterviewPanel)Activator.CreateInstance(assembly.GetType("FenteDor.LorviLin.Interview.UI.States." + state));
            Type logic = assembly.GetType("FenteDor.LorviLin.Interview.Logic.States." + state + "Logic");
            var property = logic.GetProperty(answer);
            // Each value goes into a new record given to the same screen. The assertion checks
            // that Data gives back the last record's value, not the first; for WI, 1 and then 0
            // reads back 0.
            foreach (object value in new[] { first, last })
            {
                var record = (XMLBean)Activator.CreateInstance(logic);
                // ChangeType with the invariant culture turns each inline value into the
                // property's type before it is set.
                property.SetValue(record, Convert.ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture));
                screen.Data = record;
            }

            Assert.Equal(Convert.ChangeType(last, property.PropertyType, CultureInfo.InvariantCulture), property.GetValue(screen.Data));
        }
    }
}
