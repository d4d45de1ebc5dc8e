using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.Logic.Validation;

namespace FenteDor.LorviLin.Interview.UI.Screens
{
    /// <summary>
    /// Base of the interview screens: a title over the screen's data panel, and Previous / Next
    /// buttons that move the wizard (MainForm) along its links. Each text box of the data panel is
    /// validated as the screen's SetValidationInfo sets it up: keys it does not allow are dropped,
    /// and text it does not accept keeps the focus with the error message shown.
    /// </summary>
    public class TitleInterviewPanel : UserControl
    {
        protected Panel panelContents;
        protected Panel dataPanel;
        protected Label lblTitle;
        protected Button btnPrevious;
        protected Button btnNext;
        protected ValidationContext validationContext = new ValidationContext();

        public TitleInterviewPanel()
        {
            panelContents = new ContentsPanel { Location = new Point(0, 0), Size = new Size(460, 120) };
            dataPanel = new Panel { Location = new Point(3, 3), Size = new Size(454, 114), AutoScroll = true };
            lblTitle = new Label { Location = new Point(3, 3), AutoSize = true, Font = new Font(Font, FontStyle.Bold) };
            btnPrevious = new Button { Text = "< Previous", Name = "btnPrevious", Size = new Size(75, 23), Location = new Point(15, 138) };
            btnNext = new Button { Text = "Next >", Name = "btnNext", Size = new Size(75, 23), Location = new Point(96, 138) };
            dataPanel.Controls.Add(lblTitle);
            panelContents.Controls.Add(dataPanel);
            Controls.Add(panelContents);
            Controls.Add(btnPrevious);
            Controls.Add(btnNext);
            btnPrevious.Click += (s, e) => MainForm.movePrevious();
            // Next first validates the screen's contents, as leaving them would: a screen's own
            // check (such as a filing status that must be chosen) keeps it shown.
            btnNext.Click += (s, e) =>
            {
                if (((ContentsPanel)panelContents).validate())
                {
                    MainForm.moveNext();
                }
            };
            Load += (s, e) => hookValidation(dataPanel);
        }

        /// <summary>The wizard that shows this screen.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MainForm MainForm { get; set; }

        public string Title
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }

        /// <summary>The screen's answers: a new bean built from the controls, or the bean to show.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual XMLBean Data { get; set; }

        /// <summary>Called each time the wizard shows this screen.</summary>
        public virtual void onActivate() { }

        /// <summary>Called when Next is pressed; false keeps the screen.</summary>
        public virtual bool next() { return true; }

        /// <summary>Called when Previous is pressed; false keeps the screen.</summary>
        public virtual bool previous() { return true; }

        /// <summary>Sets up the validation of one control; by default any input is taken.</summary>
        public virtual void SetValidationInfo(Control c)
        {
            validationContext = new ValidationContext();
        }

        protected void setValidation(Feature feature)
        {
            TWIValidate.setUpValidationContext(feature, validationContext);
        }

        /// <summary>Text that is no number is reported and set back to 0.</summary>
        protected void validateNumber(TextBox textBox)
        {
            if (!TWIValidate.isValidNumber(textBox.Text))
            {
                MessageBox.Show(Screens_msg.INVALID_NUMBER, Screens_msg.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBox.Text = "0";
            }
        }

        /// <summary>A filled-in number (dashes and blanks of the mask aside) must be a valid SSN.</summary>
        protected void validateSSN(MaskedTextBox textBox)
        {
            string ssn = textBox.Text.Replace("-", string.Empty).Trim();
            if (ssn.Length > 0 && !TWIValidate.isValidSSN(ssn))
            {
                MessageBox.Show(Screens_msg.INVALID_SSN, Screens_msg.WARNING, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        protected void selectAllTextOnFocus(object sender)
        {
            ((TextBoxBase)sender).SelectAll();
        }

        /// <summary>Fills the city and state of zipCodeInfo.Zip from the zip code database.</summary>
        protected bool GetZipcodeInformation(ref ZipCodeInfo zipCodeInfo)
        {
            ZipCodeInfo found = new ZipCodeLookup(new ZipCodeDataProvider()).Lookup(zipCodeInfo.Zip);
            if (found.Found)
            {
                zipCodeInfo = found;
            }
            return found.Found;
        }

        private class ContentsPanel : Panel
        {
            internal bool validate()
            {
                CancelEventArgs e = new CancelEventArgs();
                OnValidating(e);
                return !e.Cancel;
            }
        }

        private void hookValidation(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is TextBoxBase)
                {
                    c.KeyPress += validateKey;
                    c.Validating += validateText;
                }
                hookValidation(c);
            }
        }

        private void validateKey(object sender, KeyPressEventArgs e)
        {
            SetValidationInfo((Control)sender);
            if (!char.IsControl(e.KeyChar) && !TWIValidate.isCharacterAllowable(e.KeyChar, validationContext.validCharacters))
            {
                e.Handled = true;
            }
        }

        private void validateText(object sender, CancelEventArgs e)
        {
            SetValidationInfo((Control)sender);
            if (!TWIValidate.isInputValid(((Control)sender).Text, validationContext))
            {
                SimplePanel.ShowValidationMessage(validationContext.errorMessage);
                e.Cancel = true;
            }
        }
    }
}
