/*
 * Runs the Louisiana state interview screen as a Windows Forms panel. It collects retirement dates
 * for the filer and spouse under four benefit types, six money amounts as text, a name-changed
 * flag, an e-file yes/no, and one condition choice each for the filer, the spouse and six
 * dependents. The Data property links the controls to an LALogic object. Reading it builds a new
 * LALogic from the controls, and writing it copies an LALogic back into them. Dates pass through
 * the MM/dd/yyyy en-US format, and each radio group maps to a small integer code.
 * SetValidationInfo picks a validation feature from each control's Name, so those names work as
 * keys and must stay in step with the designer code.
 */
namespace FenteDor.LorviLin.Interview.UI.States
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using FenteDor.LorviLin.Interview.Logic;
    using FenteDor.LorviLin.Interview.Logic.Validation;
    using FenteDor.LorviLin.Interview.Logic.States;
    using FenteDor.LorviLin.Interview.UI.Screens;
    using System.Drawing.Printing;
    using System.Data;
    using System.Globalization;



    /// <summary>
    /// Summary description for LA
    /// </summary>
    public class LA: TitleInterviewPanel
    {
        /// <summary>
        /// Holds the LALogic last handled by Data. The setter stores the object it receives here,
        /// and every read of the getter replaces it with a newly built one.
        /// </summary>
        private LALogic data;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds every input on the screen. It is 491 by 1566 pixels, much taller than the 561 by
        /// 331 dataPanel that contains it.
        /// </summary>
        private GroupBox group;
        /// <summary>
        /// Despite its name, this label's text asks for Native American income, and it sits beside
        /// txtNativeAmericanIncome.
        /// </summary>
        private Label lblMonthsRented;
        /// <summary>
        /// Despite its name, this label's text asks for the filer's Louisiana State Employees'
        /// Retirement date, beside mskdTxtDateRetiredLSE.
        /// </summary>
        private Label lblSchoolCorporationNumber;
        /// <summary>
        /// Copied straight to and from LALogic.NameChanged; it has no validation case.
        /// </summary>
        private CheckBox cbNameChanged;
        /// <summary>
        /// Contains only the two e-file radio buttons and their label, so those two buttons exclude
        /// each other and no other button.
        /// </summary>
        private Panel panel1;
        private RadioButton rbEFileNo;
        private RadioButton rbEFileYes;
        private Label lblEFile;
        /// <summary>
        /// Uses the 00/00/0000 mask like the other seven date boxes. It is the only date box whose
        /// Enter event is handled.
        /// </summary>
        private MaskedTextBox mskdTxtDateRetiredLSE;
        /// <summary>
        /// Has an extra "Sp" in its name. The SetValidationInfo case string must use this exact
        /// spelling, or the box loses its date validation.
        /// </summary>
        private MaskedTextBox mskdTxtSpDateRetiredSpouseLSE;
        private Label label1;
        private MaskedTextBox mskdTxtDateRetiredLST;
        private Label label2;
        private MaskedTextBox mskdTxtDateRetiredSpouseLST;
        private Label label3;
        private MaskedTextBox mskdTxtDateRetiredFRB;
        private Label label4;
        private MaskedTextBox mskdTxtDateRetiredSpouseFRB;
        private Label label5;
        private MaskedTextBox mskdTxtDateRetiredRRB;
        private Label label6;
        private MaskedTextBox mskdTxtDateRetiredSpouseRRB;
        private Label label7;
        private Label label8;
        private Label label9;
        private Label label10;
        private Label label11;
        private Label label12;
        /// <summary>
        /// Sits in groupBox1 with rdbAreDeaf and rdbLostALimb. These three give codes 3, 1 and 2
        /// for AreDeafLostALimbOrIncapacitated.
        /// </summary>
        private RadioButton rdbIncapacitated;
        private RadioButton rdbLostALimb;
        /// <summary>
        /// The First* buttons sit in groupBox3 (1st dependent). Deaf, lost a limb, incapacitated
        /// and blind map to codes 1 to 4.
        /// </summary>
        private RadioButton rdbFirstIncapacitated;
        private RadioButton rdbFirstLostALimb;
        private RadioButton rdbFirstDeaf;
        /// <summary>
        /// The three spouse buttons sit in groupBox2 and map to codes 1 to 3 for
        /// SpIsDeafLostALimbOrIncapacitated. There is no blind choice for the spouse.
        /// </summary>
        private RadioButton rdbSpouseIncapacitated;
        private RadioButton rdbSpouseLostALimb;
        private RadioButton rdbSpouseDeaf;
        /// <summary>
        /// The Second through Sixth buttons sit in groupBox4 through groupBox8 in order. Each set
        /// uses the same four codes as the first dependent.
        /// </summary>
        private RadioButton rdbSecondBlind;
        private RadioButton rdbSecondIncapacitated;
        private RadioButton rdbSecondLostALimb;
        private RadioButton rdbSecondDeaf;
        private RadioButton rdbFirstBlind;
        private RadioButton rdbThirdBlind;
        private RadioButton rdbThirdIncapacitated;
        private RadioButton rdbThirdLostALimb;
        private RadioButton rdbThirdDeaf;
        private RadioButton rdbFourthBlind;
        private RadioButton rdbFourthIncapacitated;
        private RadioButton rdbFourthLostALimb;
        private RadioButton rdbFourthDeaf;
        private RadioButton rdbFifthBlind;
        private RadioButton rdbFifthIncapacitated;
        private RadioButton rdbFifthLostALimb;
        private RadioButton rdbFifthDeaf;
        private RadioButton rdbSixthBlind;
        private RadioButton rdbSixthIncapacitated;
        private RadioButton rdbSixthLostALimb;
        private RadioButton rdbSixthDeaf;
        /// <summary>
        /// The six amount boxes accept at most 10 characters and are right-aligned. Data copies
        /// their text unconverted into LALogic string properties, and SetValidationInfo gives each
        /// the currency feature.
        /// </summary>
        private TextBox txtNativeAmericanIncome;
        private TextBox txtMilitaryPayEarned;
        private TextBox txtAmountOfGrants;
        private TextBox txtVolunteer;
        private TextBox txtFirefighter;
        private TextBox txtVoluntaryRetrofit;
        /// <summary>
        /// Each of groupBox1 to groupBox8 is the container that makes its radio buttons exclude
        /// each other. Moving a button to another container changes which buttons clear together.
        /// </summary>
        private GroupBox groupBox1;
        private RadioButton rdbAreDeaf;
        private GroupBox groupBox2;
        private GroupBox groupBox4;
        private GroupBox groupBox3;
        private GroupBox groupBox8;
        private GroupBox groupBox7;
        private GroupBox groupBox6;
        private GroupBox groupBox5;
        /// <summary>
        /// Assigned to this.Name in InitializeComponent, so the panel's Name is "LA".
        /// </summary>
        public const string SCREEN_KEY = "LA";

        //--------------------------------------------------------------------------------
        // Class : LA
        // Purpose: to create a new Louisiana Interview Panel object.        
        //--------------------------------------------------------------------------------
        public LA()
        {
            // Creates every control field. Data and SetValidationInfo dereference these fields, so
            // they must not run before this call.
            InitializeComponent();
        }

        //--------------------------------------------------------------------------------
        // Procedure Name: Data
        // Purpose: to take data entered by user and store in on XMLBean and vice versa when loading.
        //
        // Agruments:       N/A.
        // Class-level Declarations: LALogic.cs class.
        // END_HEADER
        //--------------------------------------------------------------------------------
        public override XMLBean Data
        {
            // Builds a new LALogic on each read and overwrites the data field with it. A radio
            // group with nothing checked sets nothing, so that property keeps whatever LALogic's
            // own initialisation gives it.
            get
            {
                //xmlstring object to store data.

                data = new LALogic();

                //AmountOfGrants data.
                data.AmountOfGrants = this.txtAmountOfGrants.Text;

                //Take values from dates and store in DateRetiredFRB property.
                if (TWIValidate.isValidDate(this.mskdTxtDateRetiredFRB.Text, "MM/dd/yyyy"))
                {
                    // The en-US culture makes the "/" in the format a literal slash, which matches
                    // the mask. For example, the text "03/15/2020" becomes 15 March 2020.
                    data.DateRetiredFRB = DateTime.ParseExact(this.mskdTxtDateRetiredFRB.Text, "MM/dd/yyyy", new CultureInfo("en-us"));
                }

                else
                {
                    // DateTime.MinValue is the value stored when the text fails
                    // TWIValidate.isValidDate, for example when the mask is only partly filled.
                    data.DateRetiredFRB = DateTime.MinValue;
                }

                //Take values from dates and store in DateRetiredLSE property.
                if (TWIValidate.isValidDate(this.mskdTxtDateRetiredLSE.Text, "MM/dd/yyyy"))
                {
                    // Same parse-or-MinValue rule as the FRB date. Only the source box and the
                    // target property change, and this pattern repeats for all eight dates.
                    data.DateRetiredLSE = DateTime.ParseExact(this.mskdTxtDateRetiredLSE.Text, "MM/dd/yyyy", new CultureInfo("en-us"));
                }

                else
                {
                    data.DateRetiredLSE = DateTime.MinValue;
                }

                //Take values from dates and store in DateRetiredLST property.
                if (TWIValidate.isValidDate(this.mskdTxtDateRetiredLST.Text, "MM/dd/yyyy"))
                {
                    data.DateRetiredLST = DateTime.ParseExact(this.mskdTxtDateRetiredLST.Text, "MM/dd/yyyy", new CultureInfo("en-us"));
                }

                else
                {
                    data.DateRetiredLST = DateTime.MinValue;
                }

                //Take values from dates and store in DateRetiredRRB property.
                if (TWIValidate.isValidDate(this.mskdTxtDateRetiredRRB.Text, "MM/dd/yyyy"))
                {
                    data.DateRetiredRRB = DateTime.ParseExact(this.mskdTxtDateRetiredRRB.Text, "MM/dd/yyyy", new CultureInfo("en-us"));
                }

                else
                {
                    data.DateRetiredRRB = DateTime.MinValue;
                }

                //Take values from dates and store in DateRetiredSpouseFRB property.
                if (TWIValidate.isValidDate(this.mskdTxtDateRetiredSpouseFRB.Text, "MM/dd/yyyy"))
                {
                    data.DateRetiredSpouseFRB = DateTime.ParseExact(this.mskdTxtDateRetiredSpouseFRB.Text, "MM/dd/yyyy", new CultureInfo("en-us"));
                }

                else
                {
                    data.DateRetiredSpouseFRB = DateTime.MinValue;
                }

                //Take values from dates and store in DateRetiredSpouseLSE property.
                if (TWIValidate.isValidDate(this.mskdTxtSpDateRetiredSpouseLSE.Text, "MM/dd/yyyy"))
                {
                    // Reads from mskdTxtSpDateRetiredSpouseLSE, the one date box whose name
                    // carries the extra "Sp".
                    data.DateRetiredSpouseLSE = DateTime.ParseExact(this.mskdTxtSpDateRetiredSpouseLSE.Text, "MM/dd/yyyy", new CultureInfo("en-us"));
                }

                else
                {
                    data.DateRetiredSpouseLSE = DateTime.MinValue;
                }

                //Take values from dates and store in DateRetiredSpouseLST property.
                if (TWIValidate.isValidDate(this.mskdTxtDateRetiredSpouseLST.Text, "MM/dd/yyyy"))
                {
                    data.DateRetiredSpouseLST = DateTime.ParseExact(this.mskdTxtDateRetiredSpouseLST.Text, "MM/dd/yyyy", new CultureInfo("en-us"));
                }

                else
                {
                    data.DateRetiredSpouseLST = DateTime.MinValue;
                }

                //Take values from dates and store in DateRetiredSpouseRRB property.
                if (TWIValidate.isValidDate(this.mskdTxtDateRetiredSpouseRRB.Text, "MM/dd/yyyy"))
                {
                    data.DateRetiredSpouseRRB = DateTime.ParseExact(this.mskdTxtDateRetiredSpouseRRB.Text, "MM/dd/yyyy", new CultureInfo("en-us"));
                }

                else
                {
                    data.DateRetiredSpouseRRB = DateTime.MinValue;
                }

                //DoYouWantToEfile data.
                data.DoYouWantToEfile = this.rbEFileYes.Checked;

                //Firefighter data.
                data.Firefighter = this.txtFirefighter.Text;

                //MilitaryPayEarned data.
                data.MilitaryPayEarned = this.txtMilitaryPayEarned.Text;

                //NameChanged data.
                data.NameChanged = this.cbNameChanged.Checked;

                //NativeAmerican data.
                data.NativeAmerican = this.txtNativeAmericanIncome.Text;

                //VoluntaryRetrofit data.
                data.VoluntaryRetrofit = this.txtVoluntaryRetrofit.Text;

                //Volunteer data.
                data.Volunteer = this.txtVolunteer.Text;


                //AreDeafLostALimbOrIncapacitated data.
                if (this.rdbAreDeaf.Checked == true)
                {
                    // The if/else order means the first checked button wins. The group container
                    // normally allows only one to be checked. For example, choosing "Lost a limb"
                    // stores 2, and choosing nothing leaves the property unset.
                    data.AreDeafLostALimbOrIncapacitated = 1;
                }
                else if (this.rdbLostALimb.Checked == true)
                {
                    data.AreDeafLostALimbOrIncapacitated = 2;
                }
                else if (this.rdbIncapacitated.Checked == true)
                {
                    data.AreDeafLostALimbOrIncapacitated = 3;
                }

                //SpIsDeafLostALimbOrIncapacitated data.
                if (this.rdbSpouseDeaf.Checked == true)
                {
                    // Spouse codes match the filer's: 1 deaf, 2 lost a limb, 3 mentally
                    // incapacitated.
                    data.SpIsDeafLostALimbOrIncapacitated = 1;
                }
                else if (this.rdbSpouseLostALimb.Checked == true)
                {
                    data.SpIsDeafLostALimbOrIncapacitated = 2;
                }
                else if (this.rdbSpouseIncapacitated.Checked == true)
                {
                    data.SpIsDeafLostALimbOrIncapacitated = 3;
                }

                //FirstDeafLostALimbIncapacitatedOrBlind data.
                if (this.rdbFirstDeaf.Checked == true)
                {
                    // Dependents use the filer's three codes plus 4 for blind. The setter expects
                    // exactly these values back.
                    data.FirstDeafLostALimbIncapacitatedOrBlind = 1;
                }
                else if (this.rdbFirstLostALimb.Checked == true)
                {
                    data.FirstDeafLostALimbIncapacitatedOrBlind = 2;
                }
                else if (this.rdbFirstIncapacitated.Checked == true)
                {
                    data.FirstDeafLostALimbIncapacitatedOrBlind = 3;
                }
                else if (this.rdbFirstBlind.Checked == true)
                {
                    data.FirstDeafLostALimbIncapacitatedOrBlind = 4;
                }

                //SecondDeafLostALimbIncapacitatedOrBlind data.
                if (this.rdbSecondDeaf.Checked == true)
                {
                    // Same four-code mapping for the second dependent (groupBox4). The same code
                    // follows for the third through sixth dependents.
                    data.SecondDeafLostALimbIncapacitatedOrBlind = 1;
                }
                else if (this.rdbSecondLostALimb.Checked == true)
                {
                    data.SecondDeafLostALimbIncapacitatedOrBlind = 2;
                }
                else if (this.rdbSecondIncapacitated.Checked == true)
                {
                    data.SecondDeafLostALimbIncapacitatedOrBlind = 3;
                }
                else if (this.rdbSecondBlind.Checked == true)
                {
                    data.SecondDeafLostALimbIncapacitatedOrBlind = 4;
                }

                //ThirdDeafLostALimbIncapacitatedOrBlind data.
                if (this.rdbThirdDeaf.Checked == true)
                {
                    data.ThirdDeafLostALimbIncapacitatedOrBlind = 1;
                }
                else if (this.rdbThirdLostALimb.Checked == true)
                {
                    data.ThirdDeafLostALimbIncapacitatedOrBlind = 2;
                }
                else if (this.rdbThirdIncapacitated.Checked == true)
                {
                    data.ThirdDeafLostALimbIncapacitatedOrBlind = 3;
                }
                else if (this.rdbThirdBlind.Checked == true)
                {
                    data.ThirdDeafLostALimbIncapacitatedOrBlind = 4;
                }

                //FourthDeafLostALimbIncapacitatedOrBlind data.
                if (this.rdbFourthDeaf.Checked == true)
                {
                    data.FourthDeafLostALimbIncapacitatedOrBlind = 1;
                }
                else if (this.rdbFourthLostALimb.Checked == true)
                {
                    data.FourthDeafLostALimbIncapacitatedOrBlind = 2;
                }
                else if (this.rdbFourthIncapacitated.Checked == true)
                {
                    data.FourthDeafLostALimbIncapacitatedOrBlind = 3;
                }
                else if (this.rdbFourthBlind.Checked == true)
                {
                    data.FourthDeafLostALimbIncapacitatedOrBlind = 4;
                }

                //FifthDeafLostALimbIncapacitatedOrBlind data.
                if (this.rdbFifthDeaf.Checked == true)
                {
                    data.FifthDeafLostALimbIncapacitatedOrBlind = 1;
                }
                else if (this.rdbFifthLostALimb.Checked == true)
                {
                    data.FifthDeafLostALimbIncapacitatedOrBlind = 2;
                }
                else if (this.rdbFifthIncapacitated.Checked == true)
                {
                    data.FifthDeafLostALimbIncapacitatedOrBlind = 3;
                }
                else if (this.rdbFifthBlind.Checked == true)
                {
                    data.FifthDeafLostALimbIncapacitatedOrBlind = 4;
                }

                //SixthDeafLostALimbIncapacitatedOrBlind data.
                if (this.rdbSixthDeaf.Checked == true)
                {
                    data.SixthDeafLostALimbIncapacitatedOrBlind = 1;
                }
                else if (this.rdbSixthLostALimb.Checked == true)
                {
                    data.SixthDeafLostALimbIncapacitatedOrBlind = 2;
                }
                else if (this.rdbSixthIncapacitated.Checked == true)
                {
                    data.SixthDeafLostALimbIncapacitatedOrBlind = 3;
                }
                else if (this.rdbSixthBlind.Checked == true)
                {
                    data.SixthDeafLostALimbIncapacitatedOrBlind = 4;
                }


                // The returned object is also the one now held in the data field.
                return data;
            }

            // Expects a non-null LALogic. Another type fails the cast with InvalidCastException,
            // and null reaches data.AmountOfGrants and throws NullReferenceException.
            set
            {
                // Replaces the data field, so a later getter read discards this object and builds
                // a new one from the controls.
                data = (LALogic)value;

                //AmountOfGrants data.
                this.txtAmountOfGrants.Text = data.AmountOfGrants;

                //DateRetiredFRB data.
                if (TWIValidate.isValidDate(data.DateRetiredFRB))
                {
                    // The DateTime overload of isValidDate decides whether to show the date. When
                    // it rejects the value, the box is not touched and keeps its current text.
                    // Formatting mirrors the getter's parse, so 15 March 2020 shows as 03/15/2020.
                    this.mskdTxtDateRetiredFRB.Text = data.DateRetiredFRB.ToString("MM/dd/yyyy", new CultureInfo("en-us"));
                }

                //DateRetiredLSE data.
                if (TWIValidate.isValidDate(data.DateRetiredLSE))
                {
                    // Same write-only-if-valid rule as the FRB date, for the filer's LSE box.
                    this.mskdTxtDateRetiredLSE.Text = data.DateRetiredLSE.ToString("MM/dd/yyyy", new CultureInfo("en-us"));
                }

                //DateRetiredLST data.
                if (TWIValidate.isValidDate(data.DateRetiredLST))
                {
                    this.mskdTxtDateRetiredLST.Text = data.DateRetiredLST.ToString("MM/dd/yyyy", new CultureInfo("en-us"));
                }

                //DateRetiredRRB data.
                if (TWIValidate.isValidDate(data.DateRetiredRRB))
                {
                    this.mskdTxtDateRetiredRRB.Text = data.DateRetiredRRB.ToString("MM/dd/yyyy", new CultureInfo("en-us"));
                }

                //DateRetiredSpouseFRB data.
                if (TWIValidate.isValidDate(data.DateRetiredSpouseFRB))
                {
                    this.mskdTxtDateRetiredSpouseFRB.Text = data.DateRetiredSpouseFRB.ToString("MM/dd/yyyy", new CultureInfo("en-us"));
                }

                //mskdTxtSpDateRetiredSpouseLSE data.
                if (TWIValidate.isValidDate(data.DateRetiredSpouseLSE))
                {
                    // Writes to mskdTxtSpDateRetiredSpouseLSE, matching the box the getter reads
                    // for DateRetiredSpouseLSE.
                    this.mskdTxtSpDateRetiredSpouseLSE.Text = data.DateRetiredSpouseLSE.ToString("MM/dd/yyyy", new CultureInfo("en-us"));
                }

                //DateRetiredSpouseLST data.
                if (TWIValidate.isValidDate(data.DateRetiredSpouseLST))
                {
                    this.mskdTxtDateRetiredSpouseLST.Text = data.DateRetiredSpouseLST.ToString("MM/dd/yyyy", new CultureInfo("en-us"));
                }

                //DateRetiredSpouseRRB data.
                if (TWIValidate.isValidDate(data.DateRetiredSpouseRRB))
                {
                    this.mskdTxtDateRetiredSpouseRRB.Text = data.DateRetiredSpouseRRB.ToString("MM/dd/yyyy", new CultureInfo("en-us"));
                }

                //DoYouWantToEfile data.
                this.rbEFileYes.Checked = data.DoYouWantToEfile;
                // Setting only rbEFileYes to false would leave both buttons clear. Checking No as
                // well means a false value shows "No", and reading Data back then gives false
                // again.
                this.rbEFileNo.Checked = !data.DoYouWantToEfile;

                //Firefighter data.
                this.txtFirefighter.Text = data.Firefighter;

                //MilitaryPayEarned data.
                this.txtMilitaryPayEarned.Text = data.MilitaryPayEarned;

                //NameChanged data.
                this.cbNameChanged.Checked = data.NameChanged;

                //NativeAmericanIncome data.
                this.txtNativeAmericanIncome.Text = data.NativeAmerican;

                //VoluntaryRetrofit data.
                this.txtVoluntaryRetrofit.Text = data.VoluntaryRetrofit;

                //Volunteer data.
                this.txtVolunteer.Text = data.Volunteer;

                //AreDeafLostALimbOrIncapacitated data.
                this.rdbAreDeaf.Checked = this.rdbLostALimb.Checked = this.rdbIncapacitated.Checked = false;
                // The three-button group for the filer accepts codes 1 to 3 only.
                if (data.AreDeafLostALimbOrIncapacitated == 1)
                {
                    // Setting Checked on one radio button clears the others in groupBox1, because
                    // Windows Forms radio buttons that share a container are exclusive. All are
                    // cleared first, so a code outside 1 to 3 leaves none checked.
                    this.rdbAreDeaf.Checked = true;
                }
                else if (data.AreDeafLostALimbOrIncapacitated == 2)
                {
                    // Code 2 corresponds to rdbLostALimb, which the getter also maps to 2.
                    this.rdbLostALimb.Checked = true;
                }
                else if (data.AreDeafLostALimbOrIncapacitated == 3)
                {
                    this.rdbIncapacitated.Checked = true;
                }


                //SpIsDeafLostALimbOrIncapacitated data.
                this.rdbSpouseDeaf.Checked = this.rdbSpouseLostALimb.Checked = this.rdbSpouseIncapacitated.Checked = false;
                // Same clear-then-set pattern for groupBox2. The spouse code has the same 1 to 3
                // range as the filer's.
                if (data.SpIsDeafLostALimbOrIncapacitated == 1)
                {
                    this.rdbSpouseDeaf.Checked = true;
                }
                else if (data.SpIsDeafLostALimbOrIncapacitated == 2)
                {
                    this.rdbSpouseLostALimb.Checked = true;
                }
                else if (data.SpIsDeafLostALimbOrIncapacitated == 3)
                {
                    this.rdbSpouseIncapacitated.Checked = true;
                }


                //FirstDeafLostALimbIncapacitatedOrBlind data.
                this.rdbFirstDeaf.Checked = this.rdbFirstLostALimb.Checked = this.rdbFirstIncapacitated.Checked = this.rdbFirstBlind.Checked = false;
                // Dependent groups clear all four buttons first. Codes 1 to 4 select deaf, lost a
                // limb, incapacitated and blind, and any other value leaves the group empty.
                if (data.FirstDeafLostALimbIncapacitatedOrBlind == 1)
                {
                    this.rdbFirstDeaf.Checked = true;
                }
                else if (data.FirstDeafLostALimbIncapacitatedOrBlind == 2)
                {
                    this.rdbFirstLostALimb.Checked = true;
                }
                else if (data.FirstDeafLostALimbIncapacitatedOrBlind == 3)
                {
                    this.rdbFirstIncapacitated.Checked = true;
                }
                else if (data.FirstDeafLostALimbIncapacitatedOrBlind == 4)
                {
                    // Code 4 (blind) exists only for dependents; the filer and spouse groups have
                    // no blind button.
                    this.rdbFirstBlind.Checked = true;
                }

                //SecondDeafLostALimbIncapacitatedOrBlind data.
                this.rdbSecondDeaf.Checked = this.rdbSecondLostALimb.Checked = this.rdbSecondIncapacitated.Checked = this.rdbSecondBlind.Checked = false;
                // Second dependent (groupBox4), with the same codes and empty-group rule as the
                // first.
                if (data.SecondDeafLostALimbIncapacitatedOrBlind == 1)
                {
                    this.rdbSecondDeaf.Checked = true;
                }
                else if (data.SecondDeafLostALimbIncapacitatedOrBlind == 2)
                {
                    this.rdbSecondLostALimb.Checked = true;
                }
                else if (data.SecondDeafLostALimbIncapacitatedOrBlind == 3)
                {
                    this.rdbSecondIncapacitated.Checked = true;
                }
                else if (data.SecondDeafLostALimbIncapacitatedOrBlind == 4)
                {
                    this.rdbSecondBlind.Checked = true;
                }

                //ThirdDeafLostALimbIncapacitatedOrBlind data.
                this.rdbThirdDeaf.Checked = this.rdbThirdLostALimb.Checked = this.rdbThirdIncapacitated.Checked = this.rdbThirdBlind.Checked = false;
                // Third dependent (groupBox5), with the same four codes.
                if (data.ThirdDeafLostALimbIncapacitatedOrBlind == 1)
                {
                    this.rdbThirdDeaf.Checked = true;
                }
                else if (data.ThirdDeafLostALimbIncapacitatedOrBlind == 2)
                {
                    this.rdbThirdLostALimb.Checked = true;
                }
                else if (data.ThirdDeafLostALimbIncapacitatedOrBlind == 3)
                {
                    this.rdbThirdIncapacitated.Checked = true;
                }
                else if (data.ThirdDeafLostALimbIncapacitatedOrBlind == 4)
                {
                    this.rdbThirdBlind.Checked = true;
                }

                //FourthDeafLostALimbIncapacitatedOrBlind data.
                this.rdbFourthDeaf.Checked = this.rdbFourthLostALimb.Checked = this.rdbFourthIncapacitated.Checked = this.rdbFourthBlind.Checked = false;
                // Fourth dependent (groupBox6), with the same four codes.
                if (data.FourthDeafLostALimbIncapacitatedOrBlind == 1)
                {
                    this.rdbFourthDeaf.Checked = true;
                }
                else if (data.FourthDeafLostALimbIncapacitatedOrBlind == 2)
                {
                    this.rdbFourthLostALimb.Checked = true;
                }
                else if (data.FourthDeafLostALimbIncapacitatedOrBlind == 3)
                {
                    this.rdbFourthIncapacitated.Checked = true;
                }
                else if (data.FourthDeafLostALimbIncapacitatedOrBlind == 4)
                {
                    this.rdbFourthBlind.Checked = true;
                }

                //FifthDeafLostALimbIncapacitatedOrBlind data.
                this.rdbFifthDeaf.Checked = this.rdbFifthLostALimb.Checked = this.rdbFifthIncapacitated.Checked = this.rdbFifthBlind.Checked = false;
                // Fifth dependent (groupBox7), with the same four codes.
                if (data.FifthDeafLostALimbIncapacitatedOrBlind == 1)
                {
                    this.rdbFifthDeaf.Checked = true;
                }
                else if (data.FifthDeafLostALimbIncapacitatedOrBlind == 2)
                {
                    this.rdbFifthLostALimb.Checked = true;
                }
                else if (data.FifthDeafLostALimbIncapacitatedOrBlind == 3)
                {
                    this.rdbFifthIncapacitated.Checked = true;
                }
                else if (data.FifthDeafLostALimbIncapacitatedOrBlind == 4)
                {
                    this.rdbFifthBlind.Checked = true;
                }

                //SixthDeafLostALimbIncapacitatedOrBlind data.
                this.rdbSixthDeaf.Checked = this.rdbSixthLostALimb.Checked = this.rdbSixthIncapacitated.Checked = this.rdbSixthBlind.Checked = false;
                // Sixth dependent (groupBox8), with the same four codes.
                if (data.SixthDeafLostALimbIncapacitatedOrBlind == 1)
                {
                    this.rdbSixthDeaf.Checked = true;
                }
                else if (data.SixthDeafLostALimbIncapacitatedOrBlind == 2)
                {
                    this.rdbSixthLostALimb.Checked = true;
                }
                else if (data.SixthDeafLostALimbIncapacitatedOrBlind == 3)
                {
                    this.rdbSixthIncapacitated.Checked = true;
                }
                else if (data.SixthDeafLostALimbIncapacitatedOrBlind == 4)
                {
                    this.rdbSixthBlind.Checked = true;
                }
            }
        }


        //--------------------------------------------------------------------------------
        // Procedure Name: SetValidationInfo
        // Purpose: to validate pound textboxes.
        //
        // Agruments: c - Control c passed to method.
        // Class-level Declarations: N/A.
        // END_HEADER
        //--------------------------------------------------------------------------------
        public override void SetValidationInfo(Control c)
        {
            // The base setup runs first for every control. A control whose Name matches none of
            // the cases below gets only what the base call sets up.
            base.SetValidationInfo(c);

            // Matches on the Name string, not the field. Renaming a control in the designer
            // without updating the matching case removes its validation without any error.
            switch (c.Name)
            {
                //Controls must contain type Currency or it will not pass validation.
                case "txtNativeAmericanIncome":
                // All six amount boxes share one branch, so they get the same feature and the same
                // message.
                case "txtMilitaryPayEarned":
                case "txtAmountOfGrants":
                case "txtVolunteer":
                case "txtFirefighter":
                case "txtVoluntaryRetrofit":

                    // Feature.ftCurrency applies to the amount boxes, and the error text shown on
                    // failure is "Amount not valid".
                    setValidation(Feature.ftCurrency);
                    validationContext.errorMessage = "Amount not valid";
                    break;

                //Controls must contain type date or it will not pass validation.
                case "mskdTxtDateRetiredLSE":
                // All eight retirement date boxes share one branch, using Feature.ftDate and
                // "Invalid date".
                case "mskdTxtDateRetiredLST":
                case "mskdTxtDateRetiredFRB":
                case "mskdTxtDateRetiredRRB":
                // This case must keep the "Sp" spelling of the control's Name.
                case "mskdTxtSpDateRetiredSpouseLSE":
                case "mskdTxtDateRetiredSpouseLST":
                case "mskdTxtDateRetiredSpouseFRB":
                case "mskdTxtDateRetiredSpouseRRB":
                    // The designer code also sets ValidatingType to DateTime on these boxes,
                    // separately from this feature.
                    setValidation(Feature.ftDate);
                    validationContext.errorMessage = "Invalid date";
                    break;
            }
        }

        private void label10_Click(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Wired only to the Enter event of mskdTxtDateRetiredLSE in InitializeComponent; the other
        /// date boxes have no such handler.
        /// </summary>
        private void mskdTxtDateRetiredLSE_Enter(object sender, EventArgs e)
        {
            // Puts the caret at the first mask position with nothing selected, so typing starts at
            // the month digits.
            mskdTxtDateRetiredLSE.Select(0, 0);
        }



        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components may be null when the designer registered nothing in it, so it is disposed
            // only when present and only on an explicit dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Always runs, so the inherited panels and buttons are released even when components
            // is null.
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LA));
            this.group = new GroupBox();
            this.txtVoluntaryRetrofit = new TextBox();
            this.txtFirefighter = new TextBox();
            this.txtVolunteer = new TextBox();
            this.txtAmountOfGrants = new TextBox();
            this.txtMilitaryPayEarned = new TextBox();
            this.txtNativeAmericanIncome = new TextBox();
            this.rdbSixthBlind = new RadioButton();
            this.rdbSixthIncapacitated = new RadioButton();
            this.rdbSixthLostALimb = new RadioButton();
            this.rdbSixthDeaf = new RadioButton();
            this.rdbFifthBlind = new RadioButton();
            this.rdbFifthIncapacitated = new RadioButton();
            this.rdbFifthLostALimb = new RadioButton();
            this.rdbFifthDeaf = new RadioButton();
            this.rdbFourthBlind = new RadioButton();
            this.rdbFourthIncapacitated = new RadioButton();
            this.rdbFourthLostALimb = new RadioButton();
            this.rdbFourthDeaf = new RadioButton();
            this.rdbThirdBlind = new RadioButton();
            this.rdbThirdIncapacitated = new RadioButton();
            this.rdbThirdLostALimb = new RadioButton();
            this.rdbThirdDeaf = new RadioButton();
            this.rdbSecondBlind = new RadioButton();
            this.rdbSecondIncapacitated = new RadioButton();
            this.rdbSecondLostALimb = new RadioButton();
            this.rdbSecondDeaf = new RadioButton();
            this.rdbFirstBlind = new RadioButton();
            this.rdbFirstIncapacitated = new RadioButton();
            this.rdbFirstLostALimb = new RadioButton();
            this.rdbFirstDeaf = new RadioButton();
            this.rdbSpouseIncapacitated = new RadioButton();
            this.rdbSpouseLostALimb = new RadioButton();
            this.rdbSpouseDeaf = new RadioButton();
            this.rdbIncapacitated = new RadioButton();
            this.rdbLostALimb = new RadioButton();
            this.label12 = new Label();
            this.label11 = new Label();
            this.label10 = new Label();
            this.label9 = new Label();
            this.label8 = new Label();
            this.mskdTxtDateRetiredSpouseRRB = new MaskedTextBox();
            this.label7 = new Label();
            this.mskdTxtDateRetiredRRB = new MaskedTextBox();
            this.label6 = new Label();
            this.mskdTxtDateRetiredSpouseFRB = new MaskedTextBox();
            this.label5 = new Label();
            this.mskdTxtDateRetiredFRB = new MaskedTextBox();
            this.label4 = new Label();
            this.mskdTxtDateRetiredSpouseLST = new MaskedTextBox();
            this.label3 = new Label();
            this.mskdTxtDateRetiredLST = new MaskedTextBox();
            this.label2 = new Label();
            this.mskdTxtSpDateRetiredSpouseLSE = new MaskedTextBox();
            this.label1 = new Label();
            this.mskdTxtDateRetiredLSE = new MaskedTextBox();
            this.lblMonthsRented = new Label();
            this.lblSchoolCorporationNumber = new Label();
            this.cbNameChanged = new CheckBox();
            this.panel1 = new Panel();
            this.rbEFileNo = new RadioButton();
            this.rbEFileYes = new RadioButton();
            this.lblEFile = new Label();
            this.groupBox1 = new GroupBox();
            this.rdbAreDeaf = new RadioButton();
            this.groupBox2 = new GroupBox();
            this.groupBox3 = new GroupBox();
            this.groupBox4 = new GroupBox();
            this.groupBox5 = new GroupBox();
            this.groupBox6 = new GroupBox();
            this.groupBox7 = new GroupBox();
            this.groupBox8 = new GroupBox();
            this.dataPanel.SuspendLayout();
            this.panelContents.SuspendLayout();
            this.group.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.SuspendLayout();

            // lblTitle
            // 
            this.lblTitle.Size = new Size(174, 18);
            this.lblTitle.Text = "Louisiana State Interview:";
            // 
            // btnNext
            // 
            this.btnNext.Location = new Point(96, 356);
            // 
            // dataPanel
            // 
            this.dataPanel.AutoSize = false;
            this.dataPanel.Controls.Add(this.group);
            this.dataPanel.Size = new Size(561, 331);
            this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
            this.dataPanel.Controls.SetChildIndex(this.group, 0);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new Point(15, 356);
            //
            //panelContents
            //
            this.panelContents.AutoSize = false;
            this.panelContents.Size = new System.Drawing.Size(567, 337);
            // 
            // group
            // 
            this.group.Controls.Add(this.groupBox8);
            this.group.Controls.Add(this.groupBox7);
            this.group.Controls.Add(this.groupBox6);
            this.group.Controls.Add(this.groupBox5);
            this.group.Controls.Add(this.groupBox4);
            this.group.Controls.Add(this.groupBox3);
            this.group.Controls.Add(this.groupBox2);
            this.group.Controls.Add(this.groupBox1);
            this.group.Controls.Add(this.txtVoluntaryRetrofit);
            this.group.Controls.Add(this.txtFirefighter);
            this.group.Controls.Add(this.txtVolunteer);
            this.group.Controls.Add(this.txtAmountOfGrants);
            this.group.Controls.Add(this.txtMilitaryPayEarned);
            this.group.Controls.Add(this.txtNativeAmericanIncome);
            this.group.Controls.Add(this.label12);
            this.group.Controls.Add(this.label11);
            this.group.Controls.Add(this.label10);
            this.group.Controls.Add(this.label9);
            this.group.Controls.Add(this.label8);
            this.group.Controls.Add(this.mskdTxtDateRetiredSpouseRRB);
            this.group.Controls.Add(this.label7);
            this.group.Controls.Add(this.mskdTxtDateRetiredRRB);
            this.group.Controls.Add(this.label6);
            this.group.Controls.Add(this.mskdTxtDateRetiredSpouseFRB);
            this.group.Controls.Add(this.label5);
            this.group.Controls.Add(this.mskdTxtDateRetiredFRB);
            this.group.Controls.Add(this.label4);
            this.group.Controls.Add(this.mskdTxtDateRetiredSpouseLST);
            this.group.Controls.Add(this.label3);
            this.group.Controls.Add(this.mskdTxtDateRetiredLST);
            this.group.Controls.Add(this.label2);
            this.group.Controls.Add(this.mskdTxtSpDateRetiredSpouseLSE);
            this.group.Controls.Add(this.label1);
            this.group.Controls.Add(this.mskdTxtDateRetiredLSE);
            this.group.Controls.Add(this.lblMonthsRented);
            this.group.Controls.Add(this.lblSchoolCorporationNumber);
            this.group.Controls.Add(this.cbNameChanged);
            this.group.Controls.Add(this.panel1);
            this.group.Location = new Point(27, 37);
            this.group.Name = "group";
            this.group.Size = new Size(491, 1566);
            this.group.TabIndex = 0;
            this.group.TabStop = false;
            // 
            // txtVoluntaryRetrofit
            // 
            this.txtVoluntaryRetrofit.Location = new Point(369, 967);
            this.txtVoluntaryRetrofit.MaxLength = 10;
            this.txtVoluntaryRetrofit.Name = "txtVoluntaryRetrofit";
            this.txtVoluntaryRetrofit.Size = new Size(100, 23);
            this.txtVoluntaryRetrofit.TabIndex = 15;
            this.txtVoluntaryRetrofit.TextAlign = HorizontalAlignment.Right;
            //
            //txtFirefighter
            //
            this.txtFirefighter.Location = new Point(369, 815);
            this.txtFirefighter.MaxLength = 10;
            this.txtFirefighter.Name = "txtFirefighter";
            this.txtFirefighter.Size = new Size(100, 23);
            this.txtFirefighter.TabIndex = 14;
            this.txtFirefighter.TextAlign = HorizontalAlignment.Right;
            //
            //txtVolunteer
            //
            this.txtVolunteer.Location = new Point(369, 678);
            this.txtVolunteer.MaxLength = 10;
            this.txtVolunteer.Name = "txtVolunteer";
            this.txtVolunteer.Size = new Size(100, 23);
            this.txtVolunteer.TabIndex = 13;
            this.txtVolunteer.TextAlign = HorizontalAlignment.Right;
            //
            //txtAmountOfGrants
            //
            this.txtAmountOfGrants.Location = new Point(369, 548);
            this.txtAmountOfGrants.MaxLength = 10;
            this.txtAmountOfGrants.Name = "txtAmountOfGrants";
            this.txtAmountOfGrants.Size = new Size(100, 23);
            this.txtAmountOfGrants.TabIndex = 12;
            this.txtAmountOfGrants.TextAlign = HorizontalAlignment.Right;
            //
            //txtMilitaryPayEarned
            //
            this.txtMilitaryPayEarned.Location = new Point(369, 502);
            this.txtMilitaryPayEarned.MaxLength = 10;
            this.txtMilitaryPayEarned.Name = "txtMilitaryPayEarned";
            this.txtMilitaryPayEarned.Size = new Size(100, 23);
            this.txtMilitaryPayEarned.TabIndex = 11;
            this.txtMilitaryPayEarned.TextAlign = HorizontalAlignment.Right;
            //
            //txtNativeAmericanIncome
            //
            this.txtNativeAmericanIncome.Location = new Point(369, 427);
            this.txtNativeAmericanIncome.MaxLength = 10;
            this.txtNativeAmericanIncome.Name = "txtNativeAmericanIncome";
            this.txtNativeAmericanIncome.Size = new Size(100, 23);
            this.txtNativeAmericanIncome.TabIndex = 10;
            this.txtNativeAmericanIncome.TextAlign = HorizontalAlignment.Right;
            //
            //rdbSixthBlind
            //
            this.rdbSixthBlind.AutoSize = true;
            this.rdbSixthBlind.Location = new Point(378, 25);
            this.rdbSixthBlind.Name = "rdbSixthBlind";
            this.rdbSixthBlind.Size = new Size(70, 21);
            this.rdbSixthBlind.TabIndex = 3;
            this.rdbSixthBlind.TabStop = true;
            this.rdbSixthBlind.Text = "Is blind";
            this.rdbSixthBlind.UseVisualStyleBackColor = true;
            //
            //rdbSixthIncapacitated
            //
            this.rdbSixthIncapacitated.AutoSize = true;
            this.rdbSixthIncapacitated.Location = new Point(192, 25);
            this.rdbSixthIncapacitated.Name = "rdbSixthIncapacitated";
            this.rdbSixthIncapacitated.Size = new Size(180, 21);
            this.rdbSixthIncapacitated.TabIndex = 2;
            this.rdbSixthIncapacitated.TabStop = true;
            this.rdbSixthIncapacitated.Text = "Is mentally incapacitated";
            this.rdbSixthIncapacitated.UseVisualStyleBackColor = true;
            //
            //rdbSixthLostALimb
            //
            this.rdbSixthLostALimb.AutoSize = true;
            this.rdbSixthLostALimb.Location = new Point(92, 25);
            this.rdbSixthLostALimb.Name = "rdbSixthLostALimb";
            this.rdbSixthLostALimb.Size = new Size(94, 21);
            this.rdbSixthLostALimb.TabIndex = 1;
            this.rdbSixthLostALimb.TabStop = true;
            this.rdbSixthLostALimb.Text = "Lost a limb";
            this.rdbSixthLostALimb.UseVisualStyleBackColor = true;
            //
            //rdbSixthDeaf
            //
            this.rdbSixthDeaf.AutoSize = true;
            this.rdbSixthDeaf.Location = new Point(6, 25);
            this.rdbSixthDeaf.Name = "rdbSixthDeaf";
            this.rdbSixthDeaf.Size = new Size(68, 21);
            this.rdbSixthDeaf.TabIndex = 0;
            this.rdbSixthDeaf.TabStop = true;
            this.rdbSixthDeaf.Text = "Is deaf";
            this.rdbSixthDeaf.UseVisualStyleBackColor = true;
            //
            //rdbFifthBlind
            //
            this.rdbFifthBlind.AutoSize = true;
            this.rdbFifthBlind.Location = new Point(378, 23);
            this.rdbFifthBlind.Name = "rdbFifthBlind";
            this.rdbFifthBlind.Size = new Size(70, 21);
            this.rdbFifthBlind.TabIndex = 3;
            this.rdbFifthBlind.TabStop = true;
            this.rdbFifthBlind.Text = "Is blind";
            this.rdbFifthBlind.UseVisualStyleBackColor = true;
            //
            //rdbFifthIncapacitated
            //
            this.rdbFifthIncapacitated.AutoSize = true;
            this.rdbFifthIncapacitated.Location = new Point(192, 23);
            this.rdbFifthIncapacitated.Name = "rdbFifthIncapacitated";
            this.rdbFifthIncapacitated.Size = new Size(180, 21);
            this.rdbFifthIncapacitated.TabIndex = 2;
            this.rdbFifthIncapacitated.TabStop = true;
            this.rdbFifthIncapacitated.Text = "Is mentally incapacitated";
            this.rdbFifthIncapacitated.UseVisualStyleBackColor = true;
            //
            //rdbFifthLostALimb
            //
            this.rdbFifthLostALimb.AutoSize = true;
            this.rdbFifthLostALimb.Location = new Point(92, 23);
            this.rdbFifthLostALimb.Name = "rdbFifthLostALimb";
            this.rdbFifthLostALimb.Size = new Size(94, 21);
            this.rdbFifthLostALimb.TabIndex = 1;
            this.rdbFifthLostALimb.TabStop = true;
            this.rdbFifthLostALimb.Text = "Lost a limb";
            this.rdbFifthLostALimb.UseVisualStyleBackColor = true;
            //
            //rdbFifthDeaf
            //
            this.rdbFifthDeaf.AutoSize = true;
            this.rdbFifthDeaf.Location = new Point(6, 23);
            this.rdbFifthDeaf.Name = "rdbFifthDeaf";
            this.rdbFifthDeaf.Size = new Size(68, 21);
            this.rdbFifthDeaf.TabIndex = 0;
            this.rdbFifthDeaf.TabStop = true;
            this.rdbFifthDeaf.Text = "Is deaf";
            this.rdbFifthDeaf.UseVisualStyleBackColor = true;
            //
            //rdbFourthBlind
            //
            this.rdbFourthBlind.AutoSize = true;
            this.rdbFourthBlind.Location = new Point(378, 25);
            this.rdbFourthBlind.Name = "rdbFourthBlind";
            this.rdbFourthBlind.Size = new Size(70, 21);
            this.rdbFourthBlind.TabIndex = 3;
            this.rdbFourthBlind.TabStop = true;
            this.rdbFourthBlind.Text = "Is blind";
            this.rdbFourthBlind.UseVisualStyleBackColor = true;
            //
            //rdbFourthIncapacitated
            //
            this.rdbFourthIncapacitated.AutoSize = true;
            this.rdbFourthIncapacitated.Location = new Point(192, 25);
            this.rdbFourthIncapacitated.Name = "rdbFourthIncapacitated";
            this.rdbFourthIncapacitated.Size = new Size(180, 21);
            this.rdbFourthIncapacitated.TabIndex = 2;
            this.rdbFourthIncapacitated.TabStop = true;
            this.rdbFourthIncapacitated.Text = "Is mentally incapacitated";
            this.rdbFourthIncapacitated.UseVisualStyleBackColor = true;
            //
            //rdbFourthLostALimb
            //
            this.rdbFourthLostALimb.AutoSize = true;
            this.rdbFourthLostALimb.Location = new Point(92, 25);
            this.rdbFourthLostALimb.Name = "rdbFourthLostALimb";
            this.rdbFourthLostALimb.Size = new Size(94, 21);
            this.rdbFourthLostALimb.TabIndex = 1;
            this.rdbFourthLostALimb.TabStop = true;
            this.rdbFourthLostALimb.Text = "Lost a limb";
            this.rdbFourthLostALimb.UseVisualStyleBackColor = true;
            //
            //rdbFourthDeaf
            //
            this.rdbFourthDeaf.AutoSize = true;
            this.rdbFourthDeaf.Location = new Point(6, 25);
            this.rdbFourthDeaf.Name = "rdbFourthDeaf";
            this.rdbFourthDeaf.Size = new Size(68, 21);
            this.rdbFourthDeaf.TabIndex = 0;
            this.rdbFourthDeaf.TabStop = true;
            this.rdbFourthDeaf.Text = "Is deaf";
            this.rdbFourthDeaf.UseVisualStyleBackColor = true;
            //
            //rdbThirdBlind
            //
            this.rdbThirdBlind.AutoSize = true;
            this.rdbThirdBlind.Location = new Point(378, 24);
            this.rdbThirdBlind.Name = "rdbThirdBlind";
            this.rdbThirdBlind.Size = new Size(70, 21);
            this.rdbThirdBlind.TabIndex = 3;
            this.rdbThirdBlind.TabStop = true;
            this.rdbThirdBlind.Text = "Is blind";
            this.rdbThirdBlind.UseVisualStyleBackColor = true;
            //
            //rdbThirdIncapacitated
            //
            this.rdbThirdIncapacitated.AutoSize = true;
            this.rdbThirdIncapacitated.Location = new Point(192, 24);
            this.rdbThirdIncapacitated.Name = "rdbThirdIncapacitated";
            this.rdbThirdIncapacitated.Size = new Size(180, 21);
            this.rdbThirdIncapacitated.TabIndex = 2;
            this.rdbThirdIncapacitated.TabStop = true;
            this.rdbThirdIncapacitated.Text = "Is mentally incapacitated";
            this.rdbThirdIncapacitated.UseVisualStyleBackColor = true;
            //
            //rdbThirdLostALimb
            //
            this.rdbThirdLostALimb.AutoSize = true;
            this.rdbThirdLostALimb.Location = new Point(92, 24);
            this.rdbThirdLostALimb.Name = "rdbThirdLostALimb";
            this.rdbThirdLostALimb.Size = new Size(94, 21);
            this.rdbThirdLostALimb.TabIndex = 1;
            this.rdbThirdLostALimb.TabStop = true;
            this.rdbThirdLostALimb.Text = "Lost a limb";
            this.rdbThirdLostALimb.UseVisualStyleBackColor = true;
            //
            //rdbThirdDeaf
            //
            this.rdbThirdDeaf.AutoSize = true;
            this.rdbThirdDeaf.Location = new Point(6, 24);
            this.rdbThirdDeaf.Name = "rdbThirdDeaf";
            this.rdbThirdDeaf.Size = new Size(68, 21);
            this.rdbThirdDeaf.TabIndex = 0;
            this.rdbThirdDeaf.TabStop = true;
            this.rdbThirdDeaf.Text = "Is deaf";
            this.rdbThirdDeaf.UseVisualStyleBackColor = true;
            //
            //rdbSecondBlind
            //
            this.rdbSecondBlind.AutoSize = true;
            this.rdbSecondBlind.Location = new Point(378, 27);
            this.rdbSecondBlind.Name = "rdbSecondBlind";
            this.rdbSecondBlind.Size = new Size(70, 21);
            this.rdbSecondBlind.TabIndex = 3;
            this.rdbSecondBlind.TabStop = true;
            this.rdbSecondBlind.Text = "Is blind";
            this.rdbSecondBlind.UseVisualStyleBackColor = true;
            //
            //rdbSecondIncapacitated
            //
            this.rdbSecondIncapacitated.AutoSize = true;
            this.rdbSecondIncapacitated.Location = new Point(192, 27);
            this.rdbSecondIncapacitated.Name = "rdbSecondIncapacitated";
            this.rdbSecondIncapacitated.Size = new Size(180, 21);
            this.rdbSecondIncapacitated.TabIndex = 2;
            this.rdbSecondIncapacitated.TabStop = true;
            this.rdbSecondIncapacitated.Text = "Is mentally incapacitated";
            this.rdbSecondIncapacitated.UseVisualStyleBackColor = true;
            //
            //rdbSecondLostALimb
            //
            this.rdbSecondLostALimb.AutoSize = true;
            this.rdbSecondLostALimb.Location = new Point(92, 27);
            this.rdbSecondLostALimb.Name = "rdbSecondLostALimb";
            this.rdbSecondLostALimb.Size = new Size(94, 21);
            this.rdbSecondLostALimb.TabIndex = 1;
            this.rdbSecondLostALimb.TabStop = true;
            this.rdbSecondLostALimb.Text = "Lost a limb";
            this.rdbSecondLostALimb.UseVisualStyleBackColor = true;
            //
            //rdbSecondDeaf
            //
            this.rdbSecondDeaf.AutoSize = true;
            this.rdbSecondDeaf.Location = new Point(6, 27);
            this.rdbSecondDeaf.Name = "rdbSecondDeaf";
            this.rdbSecondDeaf.Size = new Size(68, 21);
            this.rdbSecondDeaf.TabIndex = 0;
            this.rdbSecondDeaf.TabStop = true;
            this.rdbSecondDeaf.Text = "Is deaf";
            this.rdbSecondDeaf.UseVisualStyleBackColor = true;
            //
            //rdbFirstBlind
            //
            this.rdbFirstBlind.AutoSize = true;
            this.rdbFirstBlind.Location = new Point(378, 24);
            this.rdbFirstBlind.Name = "rdbFirstBlind";
            this.rdbFirstBlind.Size = new Size(70, 21);
            this.rdbFirstBlind.TabIndex = 3;
            this.rdbFirstBlind.TabStop = true;
            this.rdbFirstBlind.Text = "Is blind";
            this.rdbFirstBlind.UseVisualStyleBackColor = true;
            //
            //rdbFirstIncapacitated
            //
            this.rdbFirstIncapacitated.AutoSize = true;
            this.rdbFirstIncapacitated.Location = new Point(192, 24);
            this.rdbFirstIncapacitated.Name = "rdbFirstIncapacitated";
            this.rdbFirstIncapacitated.Size = new Size(180, 21);
            this.rdbFirstIncapacitated.TabIndex = 2;
            this.rdbFirstIncapacitated.TabStop = true;
            this.rdbFirstIncapacitated.Text = "Is mentally incapacitated";
            this.rdbFirstIncapacitated.UseVisualStyleBackColor = true;
            //
            //rdbFirstLostALimb
            //
            this.rdbFirstLostALimb.AutoSize = true;
            this.rdbFirstLostALimb.Location = new Point(92, 24);
            this.rdbFirstLostALimb.Name = "rdbFirstLostALimb";
            this.rdbFirstLostALimb.Size = new Size(94, 21);
            this.rdbFirstLostALimb.TabIndex = 1;
            this.rdbFirstLostALimb.TabStop = true;
            this.rdbFirstLostALimb.Text = "Lost a limb";
            this.rdbFirstLostALimb.UseVisualStyleBackColor = true;
            //
            //rdbFirstDeaf
            //
            this.rdbFirstDeaf.AutoSize = true;
            this.rdbFirstDeaf.Location = new Point(6, 24);
            this.rdbFirstDeaf.Name = "rdbFirstDeaf";
            this.rdbFirstDeaf.Size = new Size(68, 21);
            this.rdbFirstDeaf.TabIndex = 0;
            this.rdbFirstDeaf.TabStop = true;
            this.rdbFirstDeaf.Text = "Is deaf";
            this.rdbFirstDeaf.UseVisualStyleBackColor = true;
            //
            //rdbSpouseIncapacitated
            //
            this.rdbSpouseIncapacitated.AutoSize = true;
            this.rdbSpouseIncapacitated.Location = new Point(192, 25);
            this.rdbSpouseIncapacitated.Name = "rdbSpouseIncapacitated";
            this.rdbSpouseIncapacitated.Size = new Size(180, 21);
            this.rdbSpouseIncapacitated.TabIndex = 2;
            this.rdbSpouseIncapacitated.TabStop = true;
            this.rdbSpouseIncapacitated.Text = "Is mentally incapacitated";
            this.rdbSpouseIncapacitated.UseVisualStyleBackColor = true;
            //
            //rdbSpouseLostALimb
            //
            this.rdbSpouseLostALimb.AutoSize = true;
            this.rdbSpouseLostALimb.Location = new Point(92, 25);
            this.rdbSpouseLostALimb.Name = "rdbSpouseLostALimb";
            this.rdbSpouseLostALimb.Size = new Size(94, 21);
            this.rdbSpouseLostALimb.TabIndex = 1;
            this.rdbSpouseLostALimb.TabStop = true;
            this.rdbSpouseLostALimb.Text = "Lost a limb";
            this.rdbSpouseLostALimb.UseVisualStyleBackColor = true;
            //
            //rdbSpouseDeaf
            //
            this.rdbSpouseDeaf.AutoSize = true;
            this.rdbSpouseDeaf.Location = new Point(6, 25);
            this.rdbSpouseDeaf.Name = "rdbSpouseDeaf";
            this.rdbSpouseDeaf.Size = new Size(68, 21);
            this.rdbSpouseDeaf.TabIndex = 0;
            this.rdbSpouseDeaf.TabStop = true;
            this.rdbSpouseDeaf.Text = "Is deaf";
            this.rdbSpouseDeaf.UseVisualStyleBackColor = true;
            //
            //rdbIncapacitated
            //
            this.rdbIncapacitated.AutoSize = true;
            this.rdbIncapacitated.Location = new Point(192, 22);
            this.rdbIncapacitated.Name = "rdbIncapacitated";
            this.rdbIncapacitated.Size = new Size(192, 21);
            this.rdbIncapacitated.TabIndex = 3;
            this.rdbIncapacitated.TabStop = true;
            this.rdbIncapacitated.Text = "Are mentally incapacitated";
            this.rdbIncapacitated.UseVisualStyleBackColor = true;
            //
            //rdbLostALimb
            //
            this.rdbLostALimb.AutoSize = true;
            this.rdbLostALimb.Location = new Point(92, 22);
            this.rdbLostALimb.Name = "rdbLostALimb";
            this.rdbLostALimb.Size = new Size(94, 21);
            this.rdbLostALimb.TabIndex = 2;
            this.rdbLostALimb.TabStop = true;
            this.rdbLostALimb.Text = "Lost a limb";
            this.rdbLostALimb.UseVisualStyleBackColor = true;
            //
            //label12
            //
            this.label12.Location = new Point(3, 852);
            this.label12.Name = "label12";
            this.label12.Size = new Size(360, 140);
            this.label12.TabIndex = 58;
            this.label12.Text = resources.GetString("label12.Text");
            //
            //label11
            //
            this.label11.Location = new Point(3, 718);
            this.label11.Name = "label11";
            this.label11.Size = new Size(360, 125);
            this.label11.TabIndex = 56;
            this.label11.Text = resources.GetString("label11.Text");
            //
            //label10
            //
            this.label10.Location = new Point(3, 581);
            this.label10.Name = "label10";
            this.label10.Size = new Size(360, 125);
            this.label10.TabIndex = 54;
            this.label10.Text = resources.GetString("label10.Text");
            this.label10.Click += new System.EventHandler(this.label10_Click);
            //
            //label9
            //
            this.label9.Location = new Point(3, 536);
            this.label9.Name = "label9";
            this.label9.Size = new Size(360, 40);
            this.label9.TabIndex = 52;
            this.label9.Text = "Enter the amount of grants, loans, or other benefits provided by a hurricane recovery program:";
            //
            //label8
            //
            this.label8.Location = new Point(3, 455);
            this.label8.Name = "label8";
            this.label8.Size = new Size(360, 75);
            this.label8.TabIndex = 50;
            this.label8.Text = resources.GetString("label8.Text");
            //
            //mskdTxtDateRetiredSpouseRRB
            //
            this.mskdTxtDateRetiredSpouseRRB.Location = new Point(369, 396);
            this.mskdTxtDateRetiredSpouseRRB.Mask = "00/00/0000";
            this.mskdTxtDateRetiredSpouseRRB.Name = "mskdTxtDateRetiredSpouseRRB";
            this.mskdTxtDateRetiredSpouseRRB.Size = new Size(100, 23);
            this.mskdTxtDateRetiredSpouseRRB.TabIndex = 9;
            this.mskdTxtDateRetiredSpouseRRB.ValidatingType = typeof(DateTime);
            //
            //label7
            //
            this.label7.Location = new Point(3, 384);
            this.label7.Name = "label7";
            this.label7.Size = new Size(360, 40);
            this.label7.TabIndex = 47;
            this.label7.Text = "If your spouse received railroad retirement benefits, enter the date your spouse retired:";
            //
            //mskdTxtDateRetiredRRB
            //
            this.mskdTxtDateRetiredRRB.Location = new Point(369, 351);
            this.mskdTxtDateRetiredRRB.Mask = "00/00/0000";
            this.mskdTxtDateRetiredRRB.Name = "mskdTxtDateRetiredRRB";
            this.mskdTxtDateRetiredRRB.Size = new Size(100, 23);
            this.mskdTxtDateRetiredRRB.TabIndex = 8;
            this.mskdTxtDateRetiredRRB.ValidatingType = typeof(DateTime);
            //
            //label6
            //
            this.label6.Location = new Point(3, 339);
            this.label6.Name = "label6";
            this.label6.Size = new Size(360, 40);
            this.label6.TabIndex = 45;
            this.label6.Text = "If you received railroad retirement benefits, enter the date you retired:";
            //
            //mskdTxtDateRetiredSpouseFRB
            //
            this.mskdTxtDateRetiredSpouseFRB.Location = new Point(369, 308);
            this.mskdTxtDateRetiredSpouseFRB.Mask = "00/00/0000";
            this.mskdTxtDateRetiredSpouseFRB.Name = "mskdTxtDateRetiredSpouseFRB";
            this.mskdTxtDateRetiredSpouseFRB.Size = new Size(100, 23);
            this.mskdTxtDateRetiredSpouseFRB.TabIndex = 7;
            this.mskdTxtDateRetiredSpouseFRB.ValidatingType = typeof(DateTime);
            //
            //label5
            //
            this.label5.Location = new Point(3, 296);
            this.label5.Name = "label5";
            this.label5.Size = new Size(360, 40);
            this.label5.TabIndex = 43;
            this.label5.Text = "If your spouse received Federal retirement benefits, enter the date your spouse retired:";
            //
            //mskdTxtDateRetiredFRB
            //
            this.mskdTxtDateRetiredFRB.Location = new Point(369, 259);
            this.mskdTxtDateRetiredFRB.Mask = "00/00/0000";
            this.mskdTxtDateRetiredFRB.Name = "mskdTxtDateRetiredFRB";
            this.mskdTxtDateRetiredFRB.Size = new Size(100, 23);
            this.mskdTxtDateRetiredFRB.TabIndex = 6;
            this.mskdTxtDateRetiredFRB.ValidatingType = typeof(DateTime);
            //
            //label4
            //
            this.label4.Location = new Point(3, 247);
            this.label4.Name = "label4";
            this.label4.Size = new Size(360, 40);
            this.label4.TabIndex = 41;
            this.label4.Text = "If you received Federal retirement benefits, enter the date you retired:";
            //
            //mskdTxtDateRetiredSpouseLST
            //
            this.mskdTxtDateRetiredSpouseLST.Location = new Point(369, 211);
            this.mskdTxtDateRetiredSpouseLST.Mask = "00/00/0000";
            this.mskdTxtDateRetiredSpouseLST.Name = "mskdTxtDateRetiredSpouseLST";
            this.mskdTxtDateRetiredSpouseLST.Size = new Size(100, 23);
            this.mskdTxtDateRetiredSpouseLST.TabIndex = 5;
            this.mskdTxtDateRetiredSpouseLST.ValidatingType = typeof(DateTime);
            //
            //label3
            //
            this.label3.Location = new Point(3, 198);
            this.label3.Name = "label3";
            this.label3.Size = new Size(360, 40);
            this.label3.TabIndex = 39;
            this.label3.Text = "If your spouse received Louisiana State Teachers' Retirement benefits, enter the date your spouse retired:";
            //
            //mskdTxtDateRetiredLST
            //
            this.mskdTxtDateRetiredLST.Location = new Point(369, 164);
            this.mskdTxtDateRetiredLST.Mask = "00/00/0000";
            this.mskdTxtDateRetiredLST.Name = "mskdTxtDateRetiredLST";
            this.mskdTxtDateRetiredLST.Size = new Size(100, 23);
            this.mskdTxtDateRetiredLST.TabIndex = 4;
            this.mskdTxtDateRetiredLST.ValidatingType = typeof(DateTime);
            //
            //label2
            //
            this.label2.Location = new Point(3, 152);
            this.label2.Name = "label2";
            this.label2.Size = new Size(360, 40);
            this.label2.TabIndex = 37;
            this.label2.Text = "If you received Louisiana State Teachers' Retirement benefits, enter the date you retired:";
            //
            //mskdTxtSpDateRetiredSpouseLSE
            //
            this.mskdTxtSpDateRetiredSpouseLSE.Location = new Point(369, 116);
            this.mskdTxtSpDateRetiredSpouseLSE.Mask = "00/00/0000";
            this.mskdTxtSpDateRetiredSpouseLSE.Name = "mskdTxtSpDateRetiredSpouseLSE";
            this.mskdTxtSpDateRetiredSpouseLSE.Size = new Size(100, 23);
            this.mskdTxtSpDateRetiredSpouseLSE.TabIndex = 3;
            this.mskdTxtSpDateRetiredSpouseLSE.ValidatingType = typeof(DateTime);
            //
            //label1
            //
            this.label1.Location = new Point(3, 103);
            this.label1.Name = "label1";
            this.label1.Size = new Size(360, 40);
            this.label1.TabIndex = 35;
            this.label1.Text = "If your spouse received Louisiana State Employees' Retirement benefits, enter the date your spouse retired:";
            //
            //mskdTxtDateRetiredLSE
            //
            this.mskdTxtDateRetiredLSE.Location = new Point(369, 71);
            this.mskdTxtDateRetiredLSE.Mask = "00/00/0000";
            this.mskdTxtDateRetiredLSE.Name = "mskdTxtDateRetiredLSE";
            this.mskdTxtDateRetiredLSE.Size = new Size(100, 23);
            this.mskdTxtDateRetiredLSE.TabIndex = 2;
            this.mskdTxtDateRetiredLSE.ValidatingType = typeof(DateTime);
            this.mskdTxtDateRetiredLSE.Enter += new System.EventHandler(this.mskdTxtDateRetiredLSE_Enter);
            //
            //lblMonthsRented
            //
            this.lblMonthsRented.AutoSize = true;
            this.lblMonthsRented.Location = new Point(3, 430);
            this.lblMonthsRented.Name = "lblMonthsRented";
            this.lblMonthsRented.Size = new Size(202, 17);
            this.lblMonthsRented.TabIndex = 16;
            this.lblMonthsRented.Text = "Enter Native American income:";
            //
            //lblSchoolCorporationNumber
            //
            this.lblSchoolCorporationNumber.Location = new Point(3, 59);
            this.lblSchoolCorporationNumber.Name = "lblSchoolCorporationNumber";
            this.lblSchoolCorporationNumber.Size = new Size(360, 40);
            this.lblSchoolCorporationNumber.TabIndex = 3;
            this.lblSchoolCorporationNumber.Text = "If you received Louisiana State Employees' Retirement benefits, enter the date you retired:";
            //
            //cbNameChanged
            //
            this.cbNameChanged.Location = new Point(6, 16);
            this.cbNameChanged.Name = "cbNameChanged";
            this.cbNameChanged.Size = new Size(463, 43);
            this.cbNameChanged.TabIndex = 1;
            this.cbNameChanged.Text = "Check here if your name changed since filing your Louisiana return last year.";
            this.cbNameChanged.UseVisualStyleBackColor = true;
            //
            //panel1
            //
            this.panel1.Controls.Add(this.rbEFileNo);
            this.panel1.Controls.Add(this.rbEFileYes);
            this.panel1.Controls.Add(this.lblEFile);
            this.panel1.Location = new Point(6, 1515);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(419, 38);
            this.panel1.TabIndex = 24;
            //
            //rbEFileNo
            //
            this.rbEFileNo.AutoSize = true;
            this.rbEFileNo.Location = new Point(355, 8);
            this.rbEFileNo.Name = "rbEFileNo";
            this.rbEFileNo.Size = new Size(44, 21);
            this.rbEFileNo.TabIndex = 1;
            this.rbEFileNo.TabStop = true;
            this.rbEFileNo.Text = "No";
            this.rbEFileNo.UseVisualStyleBackColor = true;
            //
            //rbEFileYes
            //
            this.rbEFileYes.AutoSize = true;
            this.rbEFileYes.Location = new Point(299, 8);
            this.rbEFileYes.Name = "rbEFileYes";
            this.rbEFileYes.Size = new Size(50, 21);
            this.rbEFileYes.TabIndex = 0;
            this.rbEFileYes.TabStop = true;
            this.rbEFileYes.Text = "Yes";
            this.rbEFileYes.UseVisualStyleBackColor = true;
            //
            //lblEFile
            //
            this.lblEFile.AutoSize = true;
            this.lblEFile.Location = new Point(7, 10);
            this.lblEFile.Name = "lblEFile";
            this.lblEFile.Size = new Size(286, 17);
            this.lblEFile.TabIndex = 32;
            this.lblEFile.Text = "Do you want to electronically file this return?";
            //
            //groupBox1
            //
            this.groupBox1.Controls.Add(this.rdbIncapacitated);
            this.groupBox1.Controls.Add(this.rdbAreDeaf);
            this.groupBox1.Controls.Add(this.rdbLostALimb);
            this.groupBox1.Location = new Point(6, 1006);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(463, 55);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Check here if you:";
            //
            //rdbAreDeaf
            //
            this.rdbAreDeaf.AutoSize = true;
            this.rdbAreDeaf.Location = new Point(6, 22);
            this.rdbAreDeaf.Name = "rdbAreDeaf";
            this.rdbAreDeaf.Size = new Size(80, 21);
            this.rdbAreDeaf.TabIndex = 1;
            this.rdbAreDeaf.TabStop = true;
            this.rdbAreDeaf.Text = "Are deaf";
            this.rdbAreDeaf.UseVisualStyleBackColor = true;
            //
            //groupBox2
            //
            this.groupBox2.Controls.Add(this.rdbSpouseIncapacitated);
            this.groupBox2.Controls.Add(this.rdbSpouseDeaf);
            this.groupBox2.Controls.Add(this.rdbSpouseLostALimb);
            this.groupBox2.Location = new Point(6, 1069);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(463, 55);
            this.groupBox2.TabIndex = 17;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Check here if your spouse:";
            //
            //groupBox3
            //
            this.groupBox3.Controls.Add(this.rdbFirstBlind);
            this.groupBox3.Controls.Add(this.rdbFirstDeaf);
            this.groupBox3.Controls.Add(this.rdbFirstIncapacitated);
            this.groupBox3.Controls.Add(this.rdbFirstLostALimb);
            this.groupBox3.Location = new Point(6, 1137);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(463, 55);
            this.groupBox3.TabIndex = 18;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Check here if your 1st dependent:";
            //
            //groupBox4
            //
            this.groupBox4.Controls.Add(this.rdbSecondBlind);
            this.groupBox4.Controls.Add(this.rdbSecondDeaf);
            this.groupBox4.Controls.Add(this.rdbSecondIncapacitated);
            this.groupBox4.Controls.Add(this.rdbSecondLostALimb);
            this.groupBox4.Location = new Point(6, 1201);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(463, 55);
            this.groupBox4.TabIndex = 19;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Check here if your 2nd dependent:";
            //
            //groupBox5
            //
            this.groupBox5.Controls.Add(this.rdbThirdBlind);
            this.groupBox5.Controls.Add(this.rdbThirdDeaf);
            this.groupBox5.Controls.Add(this.rdbThirdIncapacitated);
            this.groupBox5.Controls.Add(this.rdbThirdLostALimb);
            this.groupBox5.Location = new Point(6, 1266);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new Size(463, 55);
            this.groupBox5.TabIndex = 20;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Check here if your 3rd dependent:";
            //
            //groupBox6
            //
            this.groupBox6.Controls.Add(this.rdbFourthBlind);
            this.groupBox6.Controls.Add(this.rdbFourthDeaf);
            this.groupBox6.Controls.Add(this.rdbFourthIncapacitated);
            this.groupBox6.Controls.Add(this.rdbFourthLostALimb);
            this.groupBox6.Location = new Point(6, 1327);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new Size(463, 55);
            this.groupBox6.TabIndex = 21;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Check here if your 4th dependent:";
            //
            //groupBox7
            //
            this.groupBox7.Controls.Add(this.rdbFifthBlind);
            this.groupBox7.Controls.Add(this.rdbFifthDeaf);
            this.groupBox7.Controls.Add(this.rdbFifthIncapacitated);
            this.groupBox7.Controls.Add(this.rdbFifthLostALimb);
            this.groupBox7.Location = new Point(6, 1392);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new Size(463, 55);
            this.groupBox7.TabIndex = 22;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Check here if your 5th dependent";
            //
            //groupBox8
            //
            this.groupBox8.Controls.Add(this.rdbSixthBlind);
            this.groupBox8.Controls.Add(this.rdbSixthDeaf);
            this.groupBox8.Controls.Add(this.rdbSixthIncapacitated);
            this.groupBox8.Controls.Add(this.rdbSixthLostALimb);
            this.groupBox8.Location = new Point(6, 1453);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new Size(463, 55);
            this.groupBox8.TabIndex = 23;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Check here if your 6th dependent:";
            //
            // LA
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.Name = SCREEN_KEY;
            this.Size = new Size(598, 389);
            this.Title = "Louisiana State Interview:";
            this.dataPanel.ResumeLayout(false);
            this.dataPanel.PerformLayout();
            this.panelContents.ResumeLayout(false);
            this.group.ResumeLayout(false);
            this.group.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
