using System.Drawing;
using System.Windows.Forms;

namespace FenteDor.LorviLin.Interview.UI.Screens
{
    /// <summary>
    /// Asks for the city and state of a zip code: of a zip code the database does not know, or of
    /// one whose stored city and state differ from those on the screen. Yes stores the answer.
    /// </summary>
    public class ZipCodeInfoChange : Form
    {
        private TextBox txtCity = new TextBox { Name = "txtCity", Location = new Point(90, 52), Width = 180 };
        private TextBox txtState = new TextBox { Name = "txtState", Location = new Point(90, 80), Width = 40, MaxLength = 2, CharacterCasing = CharacterCasing.Upper };

        /// <summary>An unknown zip code: the city and state are asked for.</summary>
        public ZipCodeInfoChange(string zip)
            : this(zip, "Zip code " + zip + " is not in the zip code list. Enter its city and state to add it:")
        {
        }

        /// <summary>A known zip code whose stored city and state differ from the screen's.</summary>
        public ZipCodeInfoChange(string zip, string storedCity, string storedState, string city, string state)
            : this(zip, "Zip code " + zip + " is stored as " + storedCity + ", " + storedState + ". Store it as:")
        {
            txtCity.Text = city;
            txtState.Text = state;
        }

        private ZipCodeInfoChange(string zip, string question)
        {
            Text = "Zip Code " + zip;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 150);
            Controls.Add(new Label { Text = question, Location = new Point(10, 10), Size = new Size(340, 36) });
            Controls.Add(new Label { Text = "City:", Location = new Point(10, 55), AutoSize = true });
            Controls.Add(new Label { Text = "State:", Location = new Point(10, 83), AutoSize = true });
            Controls.Add(txtCity);
            Controls.Add(txtState);
            Button yes = new Button { Text = "Yes", DialogResult = DialogResult.Yes, Location = new Point(190, 115) };
            Button no = new Button { Text = "No", DialogResult = DialogResult.No, Location = new Point(272, 115) };
            Controls.Add(yes);
            Controls.Add(no);
            AcceptButton = yes;
            CancelButton = no;
        }

        public string City
        {
            get { return txtCity.Text.Trim(); }
        }

        public string State
        {
            get { return txtState.Text.Trim(); }
        }
    }
}
