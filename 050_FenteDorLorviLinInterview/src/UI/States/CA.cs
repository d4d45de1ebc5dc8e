/*
 * Presents the California state interview screen and converts between its WinForms controls and a
 * CALogic record through the overridden Data property. Reading Data builds a new CALogic from the
 * current control values and keeps the masked military dates only when TWIValidate accepts them as
 * MM/dd/yyyy. Assigning Data pushes a CALogic back into the controls. Two handlers tie enabling to
 * answers: the name-or-address checkbox enables the prior-last-name group, and the Yes rent answer
 * enables the residence and landlord group. The constructor disables both groups after
 * InitializeComponent, because those handlers only run when a checked state changes.
 */
using System.Windows.Forms;
using FenteDor.LorviLin.JFileEncryption;
using FenteDor.LorviLin.Interview.Logic.States;
using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.Logic.Validation;
using FenteDor.LorviLin.Interview.UI.Screens;

namespace FenteDor.LorviLin.Interview.UI.States
{
    /// <summary>
    /// Derives from TitleInterviewPanel, whose lblTitle, dataPanel, panelContents, btnNext and
    /// btnPrevious the designer code below resizes and fills with this screen's groups.
    /// </summary>
    public class CA : TitleInterviewPanel
    {
        /// <summary>
        /// Constant key for this screen, readable by other code without creating an instance.
        /// </summary>
        public const string SCREEN_KEY = "CA";

        /// <summary>
        /// Holds the last CALogic built by the Data getter or assigned through the setter; the
        /// getter replaces it on every read rather than updating it.
        /// </summary>
        private CALogic data;
        /// <summary>
        /// Container released in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox txtTpLastNameIfDifferent;
        private System.Windows.Forms.Label lblTpLastNameIfDifferent;
        private System.Windows.Forms.CheckBox chkNameOrAddressChanged;
        private System.Windows.Forms.GroupBox groupNameAddressDifferent;

        public CA()
        {
            // Must run first, because it creates every control that the following lines and the
            // Data property touch.
            InitializeComponent();
            // Starts disabled because the checkbox starts unchecked, and its CheckedChanged
            // handler only runs on a change, so nothing else would disable the group before the
            // user or the Data setter toggles it.
            groupNameAddressDifferent.Enabled = false;
            // Same reasoning for the residence and landlord group: it stays disabled until
            // rdoBtnYes_PayRentInCa becomes checked.
            groupRent2.Enabled = false;
        }

        #region Auto Generated
        private System.Windows.Forms.Label lblSpLastNameDifferent;
        private System.Windows.Forms.TextBox txtSpLastNameIfDifferent;
        private System.Windows.Forms.Label lblDoYouWantToEfile;
        private System.Windows.Forms.RadioButton rdoBtn_No;
        private System.Windows.Forms.RadioButton rdoBtn_Yes;
        private System.Windows.Forms.GroupBox groupTpActiveMilitary;
        private System.Windows.Forms.GroupBox groupTpMilitaryType;
        private System.Windows.Forms.RadioButton rdoTpNationalGuard;
        private System.Windows.Forms.RadioButton rdoTpCombatZone;
        private System.Windows.Forms.RadioButton rdoTpOverseas;
        private System.Windows.Forms.MaskedTextBox mskdTxtTpDateReturned;
        private System.Windows.Forms.Label lblTpDateReturned;
        private System.Windows.Forms.TextBox txtTpZoneServed;
        private System.Windows.Forms.Label lblCombatZoneServed;
        private System.Windows.Forms.MaskedTextBox mskdTxtTpDateServed;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkTpActiveDutyMilitary;
        private System.Windows.Forms.GroupBox groupSpActiveMilitary;
        private System.Windows.Forms.GroupBox groupSpMilitaryType;
        private System.Windows.Forms.RadioButton rdoSpNationalGuard;
        private System.Windows.Forms.RadioButton rdoSpCombatZone;
        private System.Windows.Forms.RadioButton rdoSpOverseas;
        private System.Windows.Forms.MaskedTextBox mskedTxtSpDateReturned;
        private System.Windows.Forms.Label lblSpDateReturned;
        private System.Windows.Forms.TextBox txtSpZoneServed;
        private System.Windows.Forms.Label lblSpCombatZoneServed;
        private System.Windows.Forms.MaskedTextBox mskdTxtSpDateEntered;
        private System.Windows.Forms.Label lblDateDeployed;
        private System.Windows.Forms.GroupBox groupGeneral;
        private System.Windows.Forms.GroupBox groupMilitary;
        private System.Windows.Forms.GroupBox groupRent;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.RadioButton rdoBtnNo_YouAndSp;
        private System.Windows.Forms.RadioButton rdoBtnYes_YouAndSp;
        private System.Windows.Forms.Label lblTpClaimedPropertyTax;
        private System.Windows.Forms.Label lblTpSpMaintainSeparateHomes;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.RadioButton rdoBtnNo_SpExempt;
        private System.Windows.Forms.RadioButton rdoBtnYes_SpClaimExempt;
        private System.Windows.Forms.Label lblSpouseClaimPropertyTax;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblSpFullCredit;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.RadioButton rdoBtnNo_Exempt;
        private System.Windows.Forms.RadioButton rdoBtnYes_TpClaimExempt;
        private System.Windows.Forms.Label lblExemptPropertyTax;
        private System.Windows.Forms.CheckBox chkSpFullCredit;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rdoBtnNo_Rent;
        private System.Windows.Forms.RadioButton rdoBtnYes_PayRentInCa;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.RadioButton rdoBtnNo_PropTax;
        private System.Windows.Forms.RadioButton rdoBtnYes_RentedPropTaxExempt;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rdoBtnNo_Dep;
        private System.Windows.Forms.RadioButton rdoBtnYes_LiveInHomeClaimedAsDep;
        private System.Windows.Forms.GroupBox groupEfile;
        private System.Windows.Forms.GroupBox groupRent2;
        private System.Windows.Forms.GroupBox groupCaResidences;
        private System.Windows.Forms.GroupBox groupBAddress;
        private System.Windows.Forms.MaskedTextBox mskdBDateRented_To;
        private System.Windows.Forms.MaskedTextBox mskdBDateRented_From;
        private System.Windows.Forms.Label lblBDateRented_To;
        private System.Windows.Forms.Label lblBDateRented_From;
        private System.Windows.Forms.Label lblBDatesRented;
        private System.Windows.Forms.Label lblGrpBAddress;
        private System.Windows.Forms.TextBox txtBAddress;
        private System.Windows.Forms.GroupBox groupAAddress;
        private System.Windows.Forms.MaskedTextBox mskdADateRented_To;
        private System.Windows.Forms.MaskedTextBox mskdADateRented_From;
        private System.Windows.Forms.Label lblADatesRented_To;
        private System.Windows.Forms.Label lblADatesRented_From;
        private System.Windows.Forms.Label lblADatesRented;
        private System.Windows.Forms.Label lblGrpAStreetAddress;
        private System.Windows.Forms.TextBox txtAAddress;
        private System.Windows.Forms.TextBox txtGrpACityStateZip;
        private System.Windows.Forms.Label lblGrpACity;
        private System.Windows.Forms.GroupBox groupLandlordInfo;
        private System.Windows.Forms.GroupBox groupBLandlordInfo;
        private System.Windows.Forms.MaskedTextBox mskdTelephone_B;
        private System.Windows.Forms.TextBox txtStreetAddress_B;
        private System.Windows.Forms.Label lblStreetAddress_B;
        private System.Windows.Forms.Label lblTelephone_B;
        private System.Windows.Forms.Label lblName_B;
        private System.Windows.Forms.TextBox txtName_B;
        private System.Windows.Forms.GroupBox groupALandlordInfo;
        private System.Windows.Forms.MaskedTextBox mskdTelephone_A;
        private System.Windows.Forms.TextBox txtStreetAddress_A;
        private System.Windows.Forms.Label lblStreetAddress_A;
        private System.Windows.Forms.Label lblTelephone_A;
        private System.Windows.Forms.Label lblName_A;
        private System.Windows.Forms.TextBox txtName_A;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtPrivateMailbox;
        private System.Windows.Forms.TextBox txtGrpBCityStateZip;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtLanlord2CityStateZip;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtLanlord1CityStateZip;
        private System.Windows.Forms.Label label10;

        /// <summary>
        /// Overrides the base bean property. The getter snapshots the controls into a new CALogic
        /// and the setter loads one into the controls. A get after a set round-trips most values,
        /// except military dates that fail validation and Yes/No pairs left unanswered.
        /// </summary>
        public override Logic.XMLBean Data
        {
            get
            {
                // A new instance per read means each caller gets an independent snapshot; later
                // edits on screen do not change an object already returned.
                data = new CALogic();

                data.NameOrAddressChangedSinceLastYear = chkNameOrAddressChanged.Checked;
                // Read even while groupNameAddressDifferent is disabled, so text typed before
                // unchecking the box is still saved.
                data.TaxpayerLastNameIfDifferent = txtTpLastNameIfDifferent.Text;
                data.SpouseLastNameIfDifferent = txtSpLastNameIfDifferent.Text;
                data.PrivateMailbox = txtPrivateMailbox.Text;
                // Only the Yes button counts: with neither Yes nor No checked the value is false,
                // and a later load then checks No.
                data.EfileThisReturn = rdoBtn_Yes.Checked;
                data.TpActiveMilitaryDuty = chkTpActiveDutyMilitary.Checked;

                // The first checked button wins. If none of the three is checked,
                // TpActiveMilitaryType is left at whatever the new CALogic holds. The stored value
                // is the button's caption, for example "Combat zone/QHDA" for the taxpayer, which
                // the setter matches again.
                if (rdoTpOverseas.Checked)
                {
                    data.TpActiveMilitaryType = rdoTpOverseas.Text;
                }
                else if (rdoTpCombatZone.Checked)
                {
                    data.TpActiveMilitaryType = rdoTpCombatZone.Text;
                }
                else if (rdoTpNationalGuard.Checked)
                {
                    data.TpActiveMilitaryType = rdoTpNationalGuard.Text;
                }

                // A date is kept only if TWIValidate accepts it in MM/dd/yyyy form; anything it
                // rejects, such as a blank or partly typed mask, is stored as an empty string
                // instead.
                if (TWIValidate.isValidDate(mskdTxtTpDateServed.Text, "MM/dd/yyyy"))
                {
                    data.TpDateEnteredZone = mskdTxtTpDateServed.Text;
                }
                else
                {
                    data.TpDateEnteredZone = "";
                }

                if (TWIValidate.isValidDate(mskdTxtTpDateReturned.Text, "MM/dd/yyyy"))
                {
                    data.TpDateReturned = mskdTxtTpDateReturned.Text;
                }
                else
                {
                    data.TpDateReturned = "";
                }

                // Copied regardless of chkTpActiveDutyMilitary, because that checkbox does not
                // gate any military field here.
                data.TpCombatAreaServed = txtTpZoneServed.Text;

                // The spouse captions differ from the taxpayer ones only for the combat button,
                // which reads "Combat zone / QHDA" with spaces.
                if (rdoSpOverseas.Checked)
                {
                    data.SpActiveMilitaryType = rdoSpOverseas.Text;
                }
                else if (rdoSpCombatZone.Checked)
                {
                    data.SpActiveMilitaryType = rdoSpCombatZone.Text;
                }
                else if (rdoSpNationalGuard.Checked)
                {
                    data.SpActiveMilitaryType = rdoSpNationalGuard.Text;
                }

                if (TWIValidate.isValidDate(mskdTxtSpDateEntered.Text, "MM/dd/yyyy"))
                {
                    data.SpDateEnteredZone = mskdTxtSpDateEntered.Text;
                }
                else
                {
                    data.SpDateEnteredZone = "";
                }

                if (TWIValidate.isValidDate(mskedTxtSpDateReturned.Text, "MM/dd/yyyy"))
                {
                    data.SpDateReturned = mskedTxtSpDateReturned.Text;
                }
                else
                {
                    data.SpDateReturned = "";
                }

                data.SpCombatAreaServed = txtSpZoneServed.Text;

                // Each Yes/No question stores only the Yes button's state, so an unanswered pair
                // reads as false.
                data.DidYouPayRent = rdoBtnYes_PayRentInCa.Checked;
                data.DidYouLiveInHomeAsADependent = rdoBtnYes_LiveInHomeClaimedAsDep.Checked;
                data.WasRentedPropertyExemptFromTax = rdoBtnYes_RentedPropTaxExempt.Checked;
                data.DidTpClaimHomeownersPropertyTaxExempt = rdoBtnYes_TpClaimExempt.Checked;
                data.DidSpClaimHomeownersPropertyTaxExempt = rdoBtnYes_SpClaimExempt.Checked;
                data.DidYouAndSpouseMaintainSeparateResidences = rdoBtnYes_YouAndSp.Checked;
                data.FullCreditToSpouse = chkSpFullCredit.Checked;
                data.ResidenceAStreetAddress = txtAAddress.Text;
                data.ResidenceACityStateZip = txtGrpACityStateZip.Text;
                // Rental dates are copied as raw masked text with no date check, unlike the
                // military dates above.
                data.ResidenceADateRentedFrom = mskdADateRented_From.Text;
                data.ResidenceADateRentedTo = mskdADateRented_To.Text;
                data.ResidenceBStreetAddress = txtBAddress.Text;
                data.ResidenceBCityStateZip = txtGrpBCityStateZip.Text;
                data.ResidenceBDateRentedFrom = mskdBDateRented_From.Text;
                data.ResidenceBDateRentedTo = mskdBDateRented_To.Text;
                data.LandlordAName = txtName_A.Text;
                data.LandlordAStreetAddress = txtStreetAddress_A.Text;
                data.LandlordACityStateZip = txtLanlord1CityStateZip.Text;
                // Telephone text comes from a "(999) 000-0000" mask and is stored exactly as the
                // control returns it.
                data.LandlordATelephone = mskdTelephone_A.Text;
                data.LandlordBName = txtName_B.Text;
                data.LandlordBStreetAddress = txtStreetAddress_B.Text;
                data.LandlordBCityStateZip = txtLanlord2CityStateZip.Text;
                data.LandlordBTelephone = mskdTelephone_B.Text;

                return data;
            }
            set
            {
                // The cast throws InvalidCastException if value is another XMLBean type, so
                // callers must pass a CALogic.
                data = (CALogic)value;

                // Changing this checked state raises chkNameOrAddressChanged_CheckedChanged. That
                // handler enables or disables the last-name group and, when the box becomes
                // checked, moves focus to the taxpayer last-name box.
                chkNameOrAddressChanged.Checked = data.NameOrAddressChangedSinceLastYear;
                // Text assigned in code is not limited by the designer MaxLength values, which
                // only restrict typing.
                txtTpLastNameIfDifferent.Text = data.TaxpayerLastNameIfDifferent;
                txtSpLastNameIfDifferent.Text = data.SpouseLastNameIfDifferent;
                txtPrivateMailbox.Text = data.PrivateMailbox;

                // Setting one radio button in groupEfile clears its sibling automatically, so
                // exactly one ends up checked even if the user had left both empty.
                if (data.EfileThisReturn)
                {
                    rdoBtn_Yes.Checked = true;
                }
                else
                {
                    rdoBtn_No.Checked = true;
                }

                chkTpActiveDutyMilitary.Checked = data.TpActiveMilitaryDuty;

                // Clears all three first, so a selection from an earlier load cannot survive when
                // the stored type matches none of the captions.
                rdoTpOverseas.Checked = rdoTpCombatZone.Checked = rdoTpNationalGuard.Checked = false;
                if (data.TpActiveMilitaryType == "Military overseas")
                {
                    rdoTpOverseas.Checked = true;
                }
                else if (data.TpActiveMilitaryType == "Combat zone / QHDA" || data.TpActiveMilitaryType == rdoTpCombatZone.Text)
                {
                    rdoTpCombatZone.Checked = true;
                }
                else if (data.TpActiveMilitaryType == "National Guard")
                {
                    rdoTpNationalGuard.Checked = true;
                }

                // Loaded without the validation the getter applies; an empty stored date leaves
                // the mask blank.
                mskdTxtTpDateServed.Text = data.TpDateEnteredZone;
                mskdTxtTpDateReturned.Text = data.TpDateReturned;
                txtTpZoneServed.Text = data.TpCombatAreaServed;

                // The spouse buttons' Text values are "Military overseas", "Combat zone / QHDA"
                // and "National Guard". A stored value matching none of them leaves the spouse
                // radio buttons unchecked.
                rdoSpOverseas.Checked = rdoSpCombatZone.Checked = rdoSpNationalGuard.Checked = false;
                if (data.SpActiveMilitaryType == "Military overseas")
                {
                    rdoSpOverseas.Checked = true;
                }
                else if (data.SpActiveMilitaryType == "Combat zone / QHDA")
                {
                    rdoSpCombatZone.Checked = true;
                }
                else if (data.SpActiveMilitaryType == "National Guard")
                {
                    rdoSpNationalGuard.Checked = true;
                }

                mskdTxtSpDateEntered.Text = data.SpDateEnteredZone;
                mskedTxtSpDateReturned.Text = data.SpDateReturned;
                txtSpZoneServed.Text = data.SpCombatAreaServed;

                // Assigning this raises rdoBtnYes_Rent_CheckedChanged when the state changes,
                // which enables groupRent2 when true and disables it when false. Both buttons of
                // each pair are set explicitly, so the pair always shows the stored answer.
                rdoBtnYes_PayRentInCa.Checked = data.DidYouPayRent;
                rdoBtnNo_Rent.Checked = !data.DidYouPayRent;
                rdoBtnYes_LiveInHomeClaimedAsDep.Checked = data.DidYouLiveInHomeAsADependent;
                rdoBtnNo_Dep.Checked = !data.DidYouLiveInHomeAsADependent;
                rdoBtnYes_RentedPropTaxExempt.Checked = data.WasRentedPropertyExemptFromTax;
                rdoBtnNo_PropTax.Checked = !data.WasRentedPropertyExemptFromTax;
                rdoBtnYes_TpClaimExempt.Checked = data.DidTpClaimHomeownersPropertyTaxExempt;
                rdoBtnNo_Exempt.Checked = !data.DidTpClaimHomeownersPropertyTaxExempt;
                rdoBtnYes_SpClaimExempt.Checked = data.DidSpClaimHomeownersPropertyTaxExempt;
                rdoBtnNo_SpExempt.Checked = !data.DidSpClaimHomeownersPropertyTaxExempt;
                rdoBtnYes_YouAndSp.Checked = data.DidYouAndSpouseMaintainSeparateResidences;
                rdoBtnNo_YouAndSp.Checked = !data.DidYouAndSpouseMaintainSeparateResidences;
                chkSpFullCredit.Checked = data.FullCreditToSpouse;
                // Residence and landlord fields are filled even when groupRent2 ends up disabled,
                // so their values are kept and read back by the getter.
                txtAAddress.Text = data.ResidenceAStreetAddress;
                txtGrpACityStateZip.Text = data.ResidenceACityStateZip;
                mskdADateRented_From.Text = data.ResidenceADateRentedFrom;
                mskdADateRented_To.Text = data.ResidenceADateRentedTo;
                txtBAddress.Text = data.ResidenceBStreetAddress;
                txtGrpBCityStateZip.Text = data.ResidenceBCityStateZip;
                mskdBDateRented_From.Text = data.ResidenceBDateRentedFrom;
                mskdBDateRented_To.Text = data.ResidenceBDateRentedTo;
                txtName_A.Text = data.LandlordAName;
                txtStreetAddress_A.Text = data.LandlordAStreetAddress;
                txtLanlord1CityStateZip.Text = data.LandlordACityStateZip;
                mskdTelephone_A.Text = data.LandlordATelephone;
                txtName_B.Text = data.LandlordBName;
                txtStreetAddress_B.Text = data.LandlordBStreetAddress;
                txtLanlord2CityStateZip.Text = data.LandlordBCityStateZip;
                mskdTelephone_B.Text = data.LandlordBTelephone;
            }
        }

        /// <summary>
        /// Wired to chkNameOrAddressChanged.CheckedChanged in InitializeComponent, it makes the
        /// prior-last-name group's Enabled state follow the checkbox. Focus moves only when the box
        /// becomes checked.
        /// </summary>
        private void chkNameOrAddressChanged_CheckedChanged(object sender, System.EventArgs e)
        {
            if (chkNameOrAddressChanged.Checked)
            {
                groupNameAddressDifferent.Enabled = true;
                txtTpLastNameIfDifferent.Focus();
            }
            else
            {
                groupNameAddressDifferent.Enabled = false;
            }
        }

        /// <summary>
        /// Wired only to the Yes rent button. Yes and No share panel1, so checking No unchecks Yes
        /// and raises this handler too, which disables groupRent2.
        /// </summary>
        private void rdoBtnYes_Rent_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rdoBtnYes_PayRentInCa.Checked)
            {
                groupRent2.Enabled = true;
            }
            else
            {
                groupRent2.Enabled = false;
            }
        }

        /// <summary>
        /// Clean up any resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the component container only during explicit disposal, not from a
            // finalizer, and only if it exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Always runs, so the base panel releases its own controls and handles.
            base.Dispose(disposing);
        }

        /// <summary>
        ///	Required for designer support - do not modify
        ///	the following method contents!
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CA));
            this.txtTpLastNameIfDifferent = new System.Windows.Forms.TextBox();
            this.chkNameOrAddressChanged = new System.Windows.Forms.CheckBox();
            this.lblTpLastNameIfDifferent = new System.Windows.Forms.Label();
            this.lblSpLastNameDifferent = new System.Windows.Forms.Label();
            this.txtSpLastNameIfDifferent = new System.Windows.Forms.TextBox();
            this.groupNameAddressDifferent = new System.Windows.Forms.GroupBox();
            this.lblDoYouWantToEfile = new System.Windows.Forms.Label();
            this.rdoBtn_Yes = new System.Windows.Forms.RadioButton();
            this.rdoBtn_No = new System.Windows.Forms.RadioButton();
            this.groupTpActiveMilitary = new System.Windows.Forms.GroupBox();
            this.groupTpMilitaryType = new System.Windows.Forms.GroupBox();
            this.rdoTpNationalGuard = new System.Windows.Forms.RadioButton();
            this.rdoTpCombatZone = new System.Windows.Forms.RadioButton();
            this.rdoTpOverseas = new System.Windows.Forms.RadioButton();
            this.chkTpActiveDutyMilitary = new System.Windows.Forms.CheckBox();
            this.mskdTxtTpDateReturned = new System.Windows.Forms.MaskedTextBox();
            this.lblTpDateReturned = new System.Windows.Forms.Label();
            this.txtTpZoneServed = new System.Windows.Forms.TextBox();
            this.lblCombatZoneServed = new System.Windows.Forms.Label();
            this.mskdTxtTpDateServed = new System.Windows.Forms.MaskedTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupSpActiveMilitary = new System.Windows.Forms.GroupBox();
            this.groupSpMilitaryType = new System.Windows.Forms.GroupBox();
            this.rdoSpNationalGuard = new System.Windows.Forms.RadioButton();
            this.rdoSpCombatZone = new System.Windows.Forms.RadioButton();
            this.rdoSpOverseas = new System.Windows.Forms.RadioButton();
            this.mskedTxtSpDateReturned = new System.Windows.Forms.MaskedTextBox();
            this.lblSpDateReturned = new System.Windows.Forms.Label();
            this.txtSpZoneServed = new System.Windows.Forms.TextBox();
            this.lblSpCombatZoneServed = new System.Windows.Forms.Label();
            this.mskdTxtSpDateEntered = new System.Windows.Forms.MaskedTextBox();
            this.lblDateDeployed = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.rdoBtnNo_YouAndSp = new System.Windows.Forms.RadioButton();
            this.rdoBtnYes_YouAndSp = new System.Windows.Forms.RadioButton();
            this.panel5 = new System.Windows.Forms.Panel();
            this.rdoBtnNo_SpExempt = new System.Windows.Forms.RadioButton();
            this.rdoBtnYes_SpClaimExempt = new System.Windows.Forms.RadioButton();
            this.panel4 = new System.Windows.Forms.Panel();
            this.rdoBtnNo_Exempt = new System.Windows.Forms.RadioButton();
            this.rdoBtnYes_TpClaimExempt = new System.Windows.Forms.RadioButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.rdoBtnNo_PropTax = new System.Windows.Forms.RadioButton();
            this.rdoBtnYes_RentedPropTaxExempt = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rdoBtnNo_Dep = new System.Windows.Forms.RadioButton();
            this.rdoBtnYes_LiveInHomeClaimedAsDep = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rdoBtnNo_Rent = new System.Windows.Forms.RadioButton();
            this.rdoBtnYes_PayRentInCa = new System.Windows.Forms.RadioButton();
            this.chkSpFullCredit = new System.Windows.Forms.CheckBox();
            this.lblSpFullCredit = new System.Windows.Forms.Label();
            this.lblTpSpMaintainSeparateHomes = new System.Windows.Forms.Label();
            this.lblTpClaimedPropertyTax = new System.Windows.Forms.Label();
            this.lblSpouseClaimPropertyTax = new System.Windows.Forms.Label();
            this.lblExemptPropertyTax = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupRent = new System.Windows.Forms.GroupBox();
            this.groupMilitary = new System.Windows.Forms.GroupBox();
            this.groupGeneral = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtPrivateMailbox = new System.Windows.Forms.TextBox();
            this.groupEfile = new System.Windows.Forms.GroupBox();
            this.groupRent2 = new System.Windows.Forms.GroupBox();
            this.groupCaResidences = new System.Windows.Forms.GroupBox();
            this.groupBAddress = new System.Windows.Forms.GroupBox();
            this.txtGrpBCityStateZip = new System.Windows.Forms.TextBox();
            this.mskdBDateRented_To = new System.Windows.Forms.MaskedTextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.mskdBDateRented_From = new System.Windows.Forms.MaskedTextBox();
            this.lblBDateRented_To = new System.Windows.Forms.Label();
            this.lblBDateRented_From = new System.Windows.Forms.Label();
            this.lblBDatesRented = new System.Windows.Forms.Label();
            this.lblGrpBAddress = new System.Windows.Forms.Label();
            this.txtBAddress = new System.Windows.Forms.TextBox();
            this.groupAAddress = new System.Windows.Forms.GroupBox();
            this.mskdADateRented_To = new System.Windows.Forms.MaskedTextBox();
            this.mskdADateRented_From = new System.Windows.Forms.MaskedTextBox();
            this.lblADatesRented_To = new System.Windows.Forms.Label();
            this.lblADatesRented_From = new System.Windows.Forms.Label();
            this.lblADatesRented = new System.Windows.Forms.Label();
            this.lblGrpAStreetAddress = new System.Windows.Forms.Label();
            this.txtAAddress = new System.Windows.Forms.TextBox();
            this.txtGrpACityStateZip = new System.Windows.Forms.TextBox();
            this.lblGrpACity = new System.Windows.Forms.Label();
            this.groupLandlordInfo = new System.Windows.Forms.GroupBox();
            this.groupBLandlordInfo = new System.Windows.Forms.GroupBox();
            this.txtLanlord2CityStateZip = new System.Windows.Forms.TextBox();
            this.mskdTelephone_B = new System.Windows.Forms.MaskedTextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtStreetAddress_B = new System.Windows.Forms.TextBox();
            this.lblStreetAddress_B = new System.Windows.Forms.Label();
            this.lblTelephone_B = new System.Windows.Forms.Label();
            this.lblName_B = new System.Windows.Forms.Label();
            this.txtName_B = new System.Windows.Forms.TextBox();
            this.groupALandlordInfo = new System.Windows.Forms.GroupBox();
            this.txtLanlord1CityStateZip = new System.Windows.Forms.TextBox();
            this.mskdTelephone_A = new System.Windows.Forms.MaskedTextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtStreetAddress_A = new System.Windows.Forms.TextBox();
            this.lblStreetAddress_A = new System.Windows.Forms.Label();
            this.lblTelephone_A = new System.Windows.Forms.Label();
            this.lblName_A = new System.Windows.Forms.Label();
            this.txtName_A = new System.Windows.Forms.TextBox();
            this.dataPanel.SuspendLayout();
            this.panelContents.SuspendLayout();
            this.groupNameAddressDifferent.SuspendLayout();
            this.groupTpActiveMilitary.SuspendLayout();
            this.groupTpMilitaryType.SuspendLayout();
            this.groupSpActiveMilitary.SuspendLayout();
            this.groupSpMilitaryType.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupRent.SuspendLayout();
            this.groupMilitary.SuspendLayout();
            this.groupGeneral.SuspendLayout();
            this.groupEfile.SuspendLayout();
            this.groupRent2.SuspendLayout();
            this.groupCaResidences.SuspendLayout();
            this.groupBAddress.SuspendLayout();
            this.groupAAddress.SuspendLayout();
            this.groupLandlordInfo.SuspendLayout();
            this.groupBLandlordInfo.SuspendLayout();
            this.groupALandlordInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Size = new System.Drawing.Size(173, 18);
            this.lblTitle.Text = "California State Interview:";
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(96, 307);
            // 
            // dataPanel
            // 
            this.dataPanel.AutoSize = false;
            this.dataPanel.Controls.Add(this.groupRent2);
            this.dataPanel.Controls.Add(this.groupEfile);
            this.dataPanel.Controls.Add(this.groupGeneral);
            this.dataPanel.Controls.Add(this.groupMilitary);
            this.dataPanel.Controls.Add(this.groupRent);
            this.dataPanel.Size = new System.Drawing.Size(563, 282);
            this.dataPanel.Controls.SetChildIndex(this.groupRent, 0);
            this.dataPanel.Controls.SetChildIndex(this.groupMilitary, 0);
            this.dataPanel.Controls.SetChildIndex(this.groupGeneral, 0);
            this.dataPanel.Controls.SetChildIndex(this.groupEfile, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
            this.dataPanel.Controls.SetChildIndex(this.groupRent2, 0);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new System.Drawing.Point(15, 307);
            // 
            // panelContents
            // 
            this.panelContents.AutoSize = false;
            this.panelContents.Size = new System.Drawing.Size(569, 288);
            // 
            // txtTpLastNameIfDifferent
            // 
            this.txtTpLastNameIfDifferent.Location = new System.Drawing.Point(325, 31);
            this.txtTpLastNameIfDifferent.MaxLength = 17;
            this.txtTpLastNameIfDifferent.Name = "txtTpLastNameIfDifferent";
            this.txtTpLastNameIfDifferent.Size = new System.Drawing.Size(156, 23);
            this.txtTpLastNameIfDifferent.TabIndex = 0;
            // 
            // chkNameOrAddressChanged
            // 
            this.chkNameOrAddressChanged.AutoSize = true;
            this.chkNameOrAddressChanged.Location = new System.Drawing.Point(4, 18);
            this.chkNameOrAddressChanged.Name = "chkNameOrAddressChanged";
            this.chkNameOrAddressChanged.Size = new System.Drawing.Size(458, 21);
            this.chkNameOrAddressChanged.TabIndex = 0;
            this.chkNameOrAddressChanged.Text = "Check here if name or address has changed since last year\'s return:";
            this.chkNameOrAddressChanged.UseVisualStyleBackColor = true;
            this.chkNameOrAddressChanged.CheckedChanged += new System.EventHandler(this.chkNameOrAddressChanged_CheckedChanged);
            // 
            // lblTpLastNameIfDifferent
            // 
            this.lblTpLastNameIfDifferent.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTpLastNameIfDifferent.Location = new System.Drawing.Point(6, 19);
            this.lblTpLastNameIfDifferent.Name = "lblTpLastNameIfDifferent";
            this.lblTpLastNameIfDifferent.Size = new System.Drawing.Size(282, 35);
            this.lblTpLastNameIfDifferent.TabIndex = 4;
            this.lblTpLastNameIfDifferent.Text = "Taxpayer last name on last year\'s return, if different from this year:";
            // 
            // lblSpLastNameDifferent
            // 
            this.lblSpLastNameDifferent.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSpLastNameDifferent.Location = new System.Drawing.Point(6, 54);
            this.lblSpLastNameDifferent.Name = "lblSpLastNameDifferent";
            this.lblSpLastNameDifferent.Size = new System.Drawing.Size(282, 39);
            this.lblSpLastNameDifferent.TabIndex = 5;
            this.lblSpLastNameDifferent.Text = "Spouse\'s last name on last year\'s return, if different from this year:";
            // 
            // txtSpLastNameIfDifferent
            // 
            this.txtSpLastNameIfDifferent.Location = new System.Drawing.Point(325, 70);
            this.txtSpLastNameIfDifferent.MaxLength = 17;
            this.txtSpLastNameIfDifferent.Name = "txtSpLastNameIfDifferent";
            this.txtSpLastNameIfDifferent.Size = new System.Drawing.Size(156, 23);
            this.txtSpLastNameIfDifferent.TabIndex = 1;
            // 
            // groupNameAddressDifferent
            // 
            this.groupNameAddressDifferent.Controls.Add(this.lblSpLastNameDifferent);
            this.groupNameAddressDifferent.Controls.Add(this.lblTpLastNameIfDifferent);
            this.groupNameAddressDifferent.Controls.Add(this.txtSpLastNameIfDifferent);
            this.groupNameAddressDifferent.Controls.Add(this.txtTpLastNameIfDifferent);
            this.groupNameAddressDifferent.Location = new System.Drawing.Point(5, 37);
            this.groupNameAddressDifferent.Name = "groupNameAddressDifferent";
            this.groupNameAddressDifferent.Size = new System.Drawing.Size(496, 103);
            this.groupNameAddressDifferent.TabIndex = 1;
            this.groupNameAddressDifferent.TabStop = false;
            // 
            // lblDoYouWantToEfile
            // 
            this.lblDoYouWantToEfile.AutoSize = true;
            this.lblDoYouWantToEfile.Location = new System.Drawing.Point(6, 19);
            this.lblDoYouWantToEfile.Name = "lblDoYouWantToEfile";
            this.lblDoYouWantToEfile.Size = new System.Drawing.Size(286, 17);
            this.lblDoYouWantToEfile.TabIndex = 11;
            this.lblDoYouWantToEfile.Text = "Do you want to electronically file this return?";
            // 
            // rdoBtn_Yes
            // 
            this.rdoBtn_Yes.AutoSize = true;
            this.rdoBtn_Yes.Location = new System.Drawing.Point(298, 19);
            this.rdoBtn_Yes.Name = "rdoBtn_Yes";
            this.rdoBtn_Yes.Size = new System.Drawing.Size(50, 21);
            this.rdoBtn_Yes.TabIndex = 0;
            this.rdoBtn_Yes.TabStop = true;
            this.rdoBtn_Yes.Text = "Yes";
            this.rdoBtn_Yes.UseVisualStyleBackColor = true;
            // 
            // rdoBtn_No
            // 
            this.rdoBtn_No.AutoSize = true;
            this.rdoBtn_No.Location = new System.Drawing.Point(354, 19);
            this.rdoBtn_No.Name = "rdoBtn_No";
            this.rdoBtn_No.Size = new System.Drawing.Size(44, 21);
            this.rdoBtn_No.TabIndex = 1;
            this.rdoBtn_No.TabStop = true;
            this.rdoBtn_No.Text = "No";
            this.rdoBtn_No.UseVisualStyleBackColor = true;
            // 
            // groupTpActiveMilitary
            // 
            this.groupTpActiveMilitary.Controls.Add(this.groupTpMilitaryType);
            this.groupTpActiveMilitary.Controls.Add(this.chkTpActiveDutyMilitary);
            this.groupTpActiveMilitary.Controls.Add(this.mskdTxtTpDateReturned);
            this.groupTpActiveMilitary.Controls.Add(this.lblTpDateReturned);
            this.groupTpActiveMilitary.Controls.Add(this.txtTpZoneServed);
            this.groupTpActiveMilitary.Controls.Add(this.lblCombatZoneServed);
            this.groupTpActiveMilitary.Controls.Add(this.mskdTxtTpDateServed);
            this.groupTpActiveMilitary.Controls.Add(this.label1);
            this.groupTpActiveMilitary.Location = new System.Drawing.Point(6, 22);
            this.groupTpActiveMilitary.Name = "groupTpActiveMilitary";
            this.groupTpActiveMilitary.Size = new System.Drawing.Size(495, 221);
            this.groupTpActiveMilitary.TabIndex = 0;
            this.groupTpActiveMilitary.TabStop = false;
            // 
            // groupTpMilitaryType
            // 
            this.groupTpMilitaryType.Controls.Add(this.rdoTpNationalGuard);
            this.groupTpMilitaryType.Controls.Add(this.rdoTpCombatZone);
            this.groupTpMilitaryType.Controls.Add(this.rdoTpOverseas);
            this.groupTpMilitaryType.Location = new System.Drawing.Point(21, 40);
            this.groupTpMilitaryType.Name = "groupTpMilitaryType";
            this.groupTpMilitaryType.Size = new System.Drawing.Size(443, 54);
            this.groupTpMilitaryType.TabIndex = 1;
            this.groupTpMilitaryType.TabStop = false;
            this.groupTpMilitaryType.Text = "Check if applicable for taxpayer.";
            // 
            // rdoTpNationalGuard
            // 
            this.rdoTpNationalGuard.AutoSize = true;
            this.rdoTpNationalGuard.Location = new System.Drawing.Point(302, 19);
            this.rdoTpNationalGuard.Name = "rdoTpNationalGuard";
            this.rdoTpNationalGuard.Size = new System.Drawing.Size(122, 21);
            this.rdoTpNationalGuard.TabIndex = 2;
            this.rdoTpNationalGuard.TabStop = true;
            this.rdoTpNationalGuard.Text = "National Guard";
            this.rdoTpNationalGuard.UseVisualStyleBackColor = true;
            // 
            // rdoTpCombatZone
            // 
            this.rdoTpCombatZone.AutoSize = true;
            this.rdoTpCombatZone.Location = new System.Drawing.Point(143, 19);
            this.rdoTpCombatZone.Name = "rdoTpCombatZone";
            this.rdoTpCombatZone.Size = new System.Drawing.Size(153, 21);
            this.rdoTpCombatZone.TabIndex = 1;
            this.rdoTpCombatZone.TabStop = true;
            this.rdoTpCombatZone.Text = "Combat zone/QHDA";
            this.rdoTpCombatZone.UseVisualStyleBackColor = true;
            // 
            // rdoTpOverseas
            // 
            this.rdoTpOverseas.AutoSize = true;
            this.rdoTpOverseas.Location = new System.Drawing.Point(6, 19);
            this.rdoTpOverseas.Name = "rdoTpOverseas";
            this.rdoTpOverseas.Size = new System.Drawing.Size(132, 21);
            this.rdoTpOverseas.TabIndex = 0;
            this.rdoTpOverseas.TabStop = true;
            this.rdoTpOverseas.Text = "Military overseas";
            this.rdoTpOverseas.UseVisualStyleBackColor = true;
            // 
            // chkTpActiveDutyMilitary
            // 
            this.chkTpActiveDutyMilitary.AutoSize = true;
            this.chkTpActiveDutyMilitary.Location = new System.Drawing.Point(6, 13);
            this.chkTpActiveDutyMilitary.Name = "chkTpActiveDutyMilitary";
            this.chkTpActiveDutyMilitary.Size = new System.Drawing.Size(326, 21);
            this.chkTpActiveDutyMilitary.TabIndex = 0;
            this.chkTpActiveDutyMilitary.Text = "Check here if taxpayer is on active duty military.";
            this.chkTpActiveDutyMilitary.UseVisualStyleBackColor = true;
            // 
            // mskdTxtTpDateReturned
            // 
            this.mskdTxtTpDateReturned.Location = new System.Drawing.Point(365, 158);
            this.mskdTxtTpDateReturned.Mask = "00/00/0000";
            this.mskdTxtTpDateReturned.Name = "mskdTxtTpDateReturned";
            this.mskdTxtTpDateReturned.Size = new System.Drawing.Size(100, 23);
            this.mskdTxtTpDateReturned.TabIndex = 3;
            this.mskdTxtTpDateReturned.ValidatingType = typeof(System.DateTime);
            // 
            // lblTpDateReturned
            // 
            this.lblTpDateReturned.Location = new System.Drawing.Point(4, 138);
            this.lblTpDateReturned.Name = "lblTpDateReturned";
            this.lblTpDateReturned.Size = new System.Drawing.Size(340, 43);
            this.lblTpDateReturned.TabIndex = 7;
            this.lblTpDateReturned.Text = "Date taxpayer returned from overseas or combat zone/QHDA:";
            // 
            // txtTpZoneServed
            // 
            this.txtTpZoneServed.Location = new System.Drawing.Point(311, 187);
            this.txtTpZoneServed.MaxLength = 50;
            this.txtTpZoneServed.Name = "txtTpZoneServed";
            this.txtTpZoneServed.Size = new System.Drawing.Size(154, 23);
            this.txtTpZoneServed.TabIndex = 4;
            // 
            // lblCombatZoneServed
            // 
            this.lblCombatZoneServed.AutoSize = true;
            this.lblCombatZoneServed.Location = new System.Drawing.Point(5, 190);
            this.lblCombatZoneServed.Name = "lblCombatZoneServed";
            this.lblCombatZoneServed.Size = new System.Drawing.Size(300, 17);
            this.lblCombatZoneServed.TabIndex = 5;
            this.lblCombatZoneServed.Text = "Combat zone/QHDA operation or area served:";
            // 
            // mskdTxtTpDateServed
            // 
            this.mskdTxtTpDateServed.Location = new System.Drawing.Point(365, 115);
            this.mskdTxtTpDateServed.Mask = "00/00/0000";
            this.mskdTxtTpDateServed.Name = "mskdTxtTpDateServed";
            this.mskdTxtTpDateServed.Size = new System.Drawing.Size(100, 23);
            this.mskdTxtTpDateServed.TabIndex = 2;
            this.mskdTxtTpDateServed.ValidatingType = typeof(System.DateTime);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(5, 97);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(351, 41);
            this.label1.TabIndex = 3;
            this.label1.Text = "Date taxpayer deployed overseas or entered combat zone/QHDA:";
            // 
            // groupSpActiveMilitary
            // 
            this.groupSpActiveMilitary.Controls.Add(this.groupSpMilitaryType);
            this.groupSpActiveMilitary.Controls.Add(this.mskedTxtSpDateReturned);
            this.groupSpActiveMilitary.Controls.Add(this.lblSpDateReturned);
            this.groupSpActiveMilitary.Controls.Add(this.txtSpZoneServed);
            this.groupSpActiveMilitary.Controls.Add(this.lblSpCombatZoneServed);
            this.groupSpActiveMilitary.Controls.Add(this.mskdTxtSpDateEntered);
            this.groupSpActiveMilitary.Controls.Add(this.lblDateDeployed);
            this.groupSpActiveMilitary.Location = new System.Drawing.Point(5, 249);
            this.groupSpActiveMilitary.Name = "groupSpActiveMilitary";
            this.groupSpActiveMilitary.Size = new System.Drawing.Size(495, 168);
            this.groupSpActiveMilitary.TabIndex = 1;
            this.groupSpActiveMilitary.TabStop = false;
            // 
            // groupSpMilitaryType
            // 
            this.groupSpMilitaryType.Controls.Add(this.rdoSpNationalGuard);
            this.groupSpMilitaryType.Controls.Add(this.rdoSpCombatZone);
            this.groupSpMilitaryType.Controls.Add(this.rdoSpOverseas);
            this.groupSpMilitaryType.Location = new System.Drawing.Point(10, 11);
            this.groupSpMilitaryType.Name = "groupSpMilitaryType";
            this.groupSpMilitaryType.Size = new System.Drawing.Size(455, 55);
            this.groupSpMilitaryType.TabIndex = 0;
            this.groupSpMilitaryType.TabStop = false;
            this.groupSpMilitaryType.Text = "Check if applicable for spouse.";
            // 
            // rdoSpNationalGuard
            // 
            this.rdoSpNationalGuard.AutoSize = true;
            this.rdoSpNationalGuard.Location = new System.Drawing.Point(313, 20);
            this.rdoSpNationalGuard.Name = "rdoSpNationalGuard";
            this.rdoSpNationalGuard.Size = new System.Drawing.Size(122, 21);
            this.rdoSpNationalGuard.TabIndex = 2;
            this.rdoSpNationalGuard.TabStop = true;
            this.rdoSpNationalGuard.Text = "National Guard";
            this.rdoSpNationalGuard.UseVisualStyleBackColor = true;
            // 
            // rdoSpCombatZone
            // 
            this.rdoSpCombatZone.AutoSize = true;
            this.rdoSpCombatZone.Location = new System.Drawing.Point(146, 20);
            this.rdoSpCombatZone.Name = "rdoSpCombatZone";
            this.rdoSpCombatZone.Size = new System.Drawing.Size(161, 21);
            this.rdoSpCombatZone.TabIndex = 1;
            this.rdoSpCombatZone.TabStop = true;
            this.rdoSpCombatZone.Text = "Combat zone / QHDA";
            this.rdoSpCombatZone.UseVisualStyleBackColor = true;
            // 
            // rdoSpOverseas
            // 
            this.rdoSpOverseas.AutoSize = true;
            this.rdoSpOverseas.Location = new System.Drawing.Point(8, 20);
            this.rdoSpOverseas.Name = "rdoSpOverseas";
            this.rdoSpOverseas.Size = new System.Drawing.Size(132, 21);
            this.rdoSpOverseas.TabIndex = 0;
            this.rdoSpOverseas.TabStop = true;
            this.rdoSpOverseas.Text = "Military overseas";
            this.rdoSpOverseas.UseVisualStyleBackColor = true;
            // 
            // mskedTxtSpDateReturned
            // 
            this.mskedTxtSpDateReturned.Location = new System.Drawing.Point(365, 115);
            this.mskedTxtSpDateReturned.Mask = "00/00/0000";
            this.mskedTxtSpDateReturned.Name = "mskedTxtSpDateReturned";
            this.mskedTxtSpDateReturned.Size = new System.Drawing.Size(100, 23);
            this.mskedTxtSpDateReturned.TabIndex = 2;
            this.mskedTxtSpDateReturned.ValidatingType = typeof(System.DateTime);
            // 
            // lblSpDateReturned
            // 
            this.lblSpDateReturned.Location = new System.Drawing.Point(7, 106);
            this.lblSpDateReturned.Name = "lblSpDateReturned";
            this.lblSpDateReturned.Size = new System.Drawing.Size(326, 38);
            this.lblSpDateReturned.TabIndex = 7;
            this.lblSpDateReturned.Text = "Date spouse/RDP/SSMC returned from overseas or combat zone/QHDA:";
            // 
            // txtSpZoneServed
            // 
            this.txtSpZoneServed.Location = new System.Drawing.Point(311, 141);
            this.txtSpZoneServed.MaxLength = 50;
            this.txtSpZoneServed.Name = "txtSpZoneServed";
            this.txtSpZoneServed.Size = new System.Drawing.Size(154, 23);
            this.txtSpZoneServed.TabIndex = 3;
            // 
            // lblSpCombatZoneServed
            // 
            this.lblSpCombatZoneServed.AutoSize = true;
            this.lblSpCombatZoneServed.Location = new System.Drawing.Point(5, 144);
            this.lblSpCombatZoneServed.Name = "lblSpCombatZoneServed";
            this.lblSpCombatZoneServed.Size = new System.Drawing.Size(300, 17);
            this.lblSpCombatZoneServed.TabIndex = 5;
            this.lblSpCombatZoneServed.Text = "Combat zone/QHDA operation or area served:";
            // 
            // mskdTxtSpDateEntered
            // 
            this.mskdTxtSpDateEntered.Location = new System.Drawing.Point(365, 83);
            this.mskdTxtSpDateEntered.Mask = "00/00/0000";
            this.mskdTxtSpDateEntered.Name = "mskdTxtSpDateEntered";
            this.mskdTxtSpDateEntered.Size = new System.Drawing.Size(100, 23);
            this.mskdTxtSpDateEntered.TabIndex = 1;
            this.mskdTxtSpDateEntered.ValidatingType = typeof(System.DateTime);
            // 
            // lblDateDeployed
            // 
            this.lblDateDeployed.Location = new System.Drawing.Point(5, 69);
            this.lblDateDeployed.Name = "lblDateDeployed";
            this.lblDateDeployed.Size = new System.Drawing.Size(328, 37);
            this.lblDateDeployed.TabIndex = 3;
            this.lblDateDeployed.Text = "Date spouse/RDP/SSMC deployed overseas or entered combat zone/QHDA:";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.rdoBtnNo_YouAndSp);
            this.panel6.Controls.Add(this.rdoBtnYes_YouAndSp);
            this.panel6.Location = new System.Drawing.Point(393, 249);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(122, 34);
            this.panel6.TabIndex = 5;
            // 
            // rdoBtnNo_YouAndSp
            // 
            this.rdoBtnNo_YouAndSp.AutoSize = true;
            this.rdoBtnNo_YouAndSp.Location = new System.Drawing.Point(69, 3);
            this.rdoBtnNo_YouAndSp.Name = "rdoBtnNo_YouAndSp";
            this.rdoBtnNo_YouAndSp.Size = new System.Drawing.Size(44, 21);
            this.rdoBtnNo_YouAndSp.TabIndex = 1;
            this.rdoBtnNo_YouAndSp.TabStop = true;
            this.rdoBtnNo_YouAndSp.Text = "No";
            this.rdoBtnNo_YouAndSp.UseVisualStyleBackColor = true;
            // 
            // rdoBtnYes_YouAndSp
            // 
            this.rdoBtnYes_YouAndSp.AutoSize = true;
            this.rdoBtnYes_YouAndSp.Location = new System.Drawing.Point(15, 3);
            this.rdoBtnYes_YouAndSp.Name = "rdoBtnYes_YouAndSp";
            this.rdoBtnYes_YouAndSp.Size = new System.Drawing.Size(50, 21);
            this.rdoBtnYes_YouAndSp.TabIndex = 0;
            this.rdoBtnYes_YouAndSp.TabStop = true;
            this.rdoBtnYes_YouAndSp.Text = "Yes";
            this.rdoBtnYes_YouAndSp.UseVisualStyleBackColor = true;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.rdoBtnNo_SpExempt);
            this.panel5.Controls.Add(this.rdoBtnYes_SpClaimExempt);
            this.panel5.Location = new System.Drawing.Point(393, 207);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(122, 34);
            this.panel5.TabIndex = 4;
            // 
            // rdoBtnNo_SpExempt
            // 
            this.rdoBtnNo_SpExempt.AutoSize = true;
            this.rdoBtnNo_SpExempt.Location = new System.Drawing.Point(69, 3);
            this.rdoBtnNo_SpExempt.Name = "rdoBtnNo_SpExempt";
            this.rdoBtnNo_SpExempt.Size = new System.Drawing.Size(44, 21);
            this.rdoBtnNo_SpExempt.TabIndex = 1;
            this.rdoBtnNo_SpExempt.TabStop = true;
            this.rdoBtnNo_SpExempt.Text = "No";
            this.rdoBtnNo_SpExempt.UseVisualStyleBackColor = true;
            // 
            // rdoBtnYes_SpClaimExempt
            // 
            this.rdoBtnYes_SpClaimExempt.AutoSize = true;
            this.rdoBtnYes_SpClaimExempt.Location = new System.Drawing.Point(15, 3);
            this.rdoBtnYes_SpClaimExempt.Name = "rdoBtnYes_SpClaimExempt";
            this.rdoBtnYes_SpClaimExempt.Size = new System.Drawing.Size(50, 21);
            this.rdoBtnYes_SpClaimExempt.TabIndex = 0;
            this.rdoBtnYes_SpClaimExempt.TabStop = true;
            this.rdoBtnYes_SpClaimExempt.Text = "Yes";
            this.rdoBtnYes_SpClaimExempt.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.rdoBtnNo_Exempt);
            this.panel4.Controls.Add(this.rdoBtnYes_TpClaimExempt);
            this.panel4.Location = new System.Drawing.Point(393, 170);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(122, 34);
            this.panel4.TabIndex = 3;
            // 
            // rdoBtnNo_Exempt
            // 
            this.rdoBtnNo_Exempt.AutoSize = true;
            this.rdoBtnNo_Exempt.Location = new System.Drawing.Point(69, 3);
            this.rdoBtnNo_Exempt.Name = "rdoBtnNo_Exempt";
            this.rdoBtnNo_Exempt.Size = new System.Drawing.Size(44, 21);
            this.rdoBtnNo_Exempt.TabIndex = 1;
            this.rdoBtnNo_Exempt.TabStop = true;
            this.rdoBtnNo_Exempt.Text = "No";
            this.rdoBtnNo_Exempt.UseVisualStyleBackColor = true;
            // 
            // rdoBtnYes_TpClaimExempt
            // 
            this.rdoBtnYes_TpClaimExempt.AutoSize = true;
            this.rdoBtnYes_TpClaimExempt.Location = new System.Drawing.Point(15, 3);
            this.rdoBtnYes_TpClaimExempt.Name = "rdoBtnYes_TpClaimExempt";
            this.rdoBtnYes_TpClaimExempt.Size = new System.Drawing.Size(50, 21);
            this.rdoBtnYes_TpClaimExempt.TabIndex = 0;
            this.rdoBtnYes_TpClaimExempt.TabStop = true;
            this.rdoBtnYes_TpClaimExempt.Text = "Yes";
            this.rdoBtnYes_TpClaimExempt.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.rdoBtnNo_PropTax);
            this.panel3.Controls.Add(this.rdoBtnYes_RentedPropTaxExempt);
            this.panel3.Location = new System.Drawing.Point(393, 133);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(122, 34);
            this.panel3.TabIndex = 2;
            // 
            // rdoBtnNo_PropTax
            // 
            this.rdoBtnNo_PropTax.AutoSize = true;
            this.rdoBtnNo_PropTax.Location = new System.Drawing.Point(69, 3);
            this.rdoBtnNo_PropTax.Name = "rdoBtnNo_PropTax";
            this.rdoBtnNo_PropTax.Size = new System.Drawing.Size(44, 21);
            this.rdoBtnNo_PropTax.TabIndex = 1;
            this.rdoBtnNo_PropTax.TabStop = true;
            this.rdoBtnNo_PropTax.Text = "No";
            this.rdoBtnNo_PropTax.UseVisualStyleBackColor = true;
            // 
            // rdoBtnYes_RentedPropTaxExempt
            // 
            this.rdoBtnYes_RentedPropTaxExempt.AutoSize = true;
            this.rdoBtnYes_RentedPropTaxExempt.Location = new System.Drawing.Point(15, 3);
            this.rdoBtnYes_RentedPropTaxExempt.Name = "rdoBtnYes_RentedPropTaxExempt";
            this.rdoBtnYes_RentedPropTaxExempt.Size = new System.Drawing.Size(50, 21);
            this.rdoBtnYes_RentedPropTaxExempt.TabIndex = 0;
            this.rdoBtnYes_RentedPropTaxExempt.TabStop = true;
            this.rdoBtnYes_RentedPropTaxExempt.Text = "Yes";
            this.rdoBtnYes_RentedPropTaxExempt.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rdoBtnNo_Dep);
            this.panel2.Controls.Add(this.rdoBtnYes_LiveInHomeClaimedAsDep);
            this.panel2.Location = new System.Drawing.Point(393, 89);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(122, 34);
            this.panel2.TabIndex = 1;
            // 
            // rdoBtnNo_Dep
            // 
            this.rdoBtnNo_Dep.AutoSize = true;
            this.rdoBtnNo_Dep.Location = new System.Drawing.Point(69, 3);
            this.rdoBtnNo_Dep.Name = "rdoBtnNo_Dep";
            this.rdoBtnNo_Dep.Size = new System.Drawing.Size(44, 21);
            this.rdoBtnNo_Dep.TabIndex = 1;
            this.rdoBtnNo_Dep.TabStop = true;
            this.rdoBtnNo_Dep.Text = "No";
            this.rdoBtnNo_Dep.UseVisualStyleBackColor = true;
            // 
            // rdoBtnYes_LiveInHomeClaimedAsDep
            // 
            this.rdoBtnYes_LiveInHomeClaimedAsDep.AutoSize = true;
            this.rdoBtnYes_LiveInHomeClaimedAsDep.Location = new System.Drawing.Point(15, 3);
            this.rdoBtnYes_LiveInHomeClaimedAsDep.Name = "rdoBtnYes_LiveInHomeClaimedAsDep";
            this.rdoBtnYes_LiveInHomeClaimedAsDep.Size = new System.Drawing.Size(50, 21);
            this.rdoBtnYes_LiveInHomeClaimedAsDep.TabIndex = 0;
            this.rdoBtnYes_LiveInHomeClaimedAsDep.TabStop = true;
            this.rdoBtnYes_LiveInHomeClaimedAsDep.Text = "Yes";
            this.rdoBtnYes_LiveInHomeClaimedAsDep.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rdoBtnNo_Rent);
            this.panel1.Controls.Add(this.rdoBtnYes_PayRentInCa);
            this.panel1.Location = new System.Drawing.Point(393, 44);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(122, 34);
            this.panel1.TabIndex = 0;
            // 
            // rdoBtnNo_Rent
            // 
            this.rdoBtnNo_Rent.AutoSize = true;
            this.rdoBtnNo_Rent.Location = new System.Drawing.Point(69, 3);
            this.rdoBtnNo_Rent.Name = "rdoBtnNo_Rent";
            this.rdoBtnNo_Rent.Size = new System.Drawing.Size(44, 21);
            this.rdoBtnNo_Rent.TabIndex = 1;
            this.rdoBtnNo_Rent.TabStop = true;
            this.rdoBtnNo_Rent.Text = "No";
            this.rdoBtnNo_Rent.UseVisualStyleBackColor = true;
            // 
            // rdoBtnYes_PayRentInCa
            // 
            this.rdoBtnYes_PayRentInCa.AutoSize = true;
            this.rdoBtnYes_PayRentInCa.Location = new System.Drawing.Point(13, 3);
            this.rdoBtnYes_PayRentInCa.Name = "rdoBtnYes_PayRentInCa";
            this.rdoBtnYes_PayRentInCa.Size = new System.Drawing.Size(50, 21);
            this.rdoBtnYes_PayRentInCa.TabIndex = 0;
            this.rdoBtnYes_PayRentInCa.TabStop = true;
            this.rdoBtnYes_PayRentInCa.Text = "Yes";
            this.rdoBtnYes_PayRentInCa.UseVisualStyleBackColor = true;
            this.rdoBtnYes_PayRentInCa.CheckedChanged += new System.EventHandler(this.rdoBtnYes_Rent_CheckedChanged);
            // 
            // chkSpFullCredit
            // 
            this.chkSpFullCredit.AutoSize = true;
            this.chkSpFullCredit.Location = new System.Drawing.Point(9, 296);
            this.chkSpFullCredit.Name = "chkSpFullCredit";
            this.chkSpFullCredit.Size = new System.Drawing.Size(420, 21);
            this.chkSpFullCredit.TabIndex = 6;
            this.chkSpFullCredit.Text = "Check here if you want the full credit to go to this spouse/RDP.";
            this.chkSpFullCredit.UseVisualStyleBackColor = true;
            // 
            // lblSpFullCredit
            // 
            this.lblSpFullCredit.AutoSize = true;
            this.lblSpFullCredit.Location = new System.Drawing.Point(3, 287);
            this.lblSpFullCredit.Name = "lblSpFullCredit";
            this.lblSpFullCredit.Size = new System.Drawing.Size(0, 17);
            this.lblSpFullCredit.TabIndex = 36;
            // 
            // lblTpSpMaintainSeparateHomes
            // 
            this.lblTpSpMaintainSeparateHomes.Location = new System.Drawing.Point(3, 249);
            this.lblTpSpMaintainSeparateHomes.Name = "lblTpSpMaintainSeparateHomes";
            this.lblTpSpMaintainSeparateHomes.Size = new System.Drawing.Size(384, 34);
            this.lblTpSpMaintainSeparateHomes.TabIndex = 35;
            this.lblTpSpMaintainSeparateHomes.Text = "Did you and your spouse/RDP maintain separate residences for the entire tax year?" +
    "";
            // 
            // lblTpClaimedPropertyTax
            // 
            this.lblTpClaimedPropertyTax.Location = new System.Drawing.Point(3, 167);
            this.lblTpClaimedPropertyTax.Name = "lblTpClaimedPropertyTax";
            this.lblTpClaimedPropertyTax.Size = new System.Drawing.Size(384, 40);
            this.lblTpClaimedPropertyTax.TabIndex = 34;
            this.lblTpClaimedPropertyTax.Text = "Did you claim the homeowner\'s property tax exemption anytime during the tax year" +
    "?";
            // 
            // lblSpouseClaimPropertyTax
            // 
            this.lblSpouseClaimPropertyTax.Location = new System.Drawing.Point(3, 207);
            this.lblSpouseClaimPropertyTax.Name = "lblSpouseClaimPropertyTax";
            this.lblSpouseClaimPropertyTax.Size = new System.Drawing.Size(372, 34);
            this.lblSpouseClaimPropertyTax.TabIndex = 33;
            this.lblSpouseClaimPropertyTax.Text = "Did your spouse/RDP claim the homeowner\'s property tax exemption anytime during " +
    "the tax year?";
            // 
            // lblExemptPropertyTax
            // 
            this.lblExemptPropertyTax.AutoSize = true;
            this.lblExemptPropertyTax.Location = new System.Drawing.Point(6, 143);
            this.lblExemptPropertyTax.Name = "lblExemptPropertyTax";
            this.lblExemptPropertyTax.Size = new System.Drawing.Size(357, 17);
            this.lblExemptPropertyTax.TabIndex = 32;
            this.lblExemptPropertyTax.Text = "Was the property you rented exempt from property tax?";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(6, 86);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(381, 40);
            this.label3.TabIndex = 31;
            this.label3.Text = "For more than half the year, did you live in the home of a person who can claim y" +
    "ou as a dependent?";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(381, 59);
            this.label2.TabIndex = 29;
            this.label2.Text = "Did you pay rent, for at least half of the tax year, on property in California, i" +
    "ncluding a mobile home that you owned on rented land, which was your principle " +
    "residence?";
            // 
            // groupRent
            // 
            this.groupRent.Controls.Add(this.label2);
            this.groupRent.Controls.Add(this.panel6);
            this.groupRent.Controls.Add(this.lblTpClaimedPropertyTax);
            this.groupRent.Controls.Add(this.lblTpSpMaintainSeparateHomes);
            this.groupRent.Controls.Add(this.panel5);
            this.groupRent.Controls.Add(this.lblSpouseClaimPropertyTax);
            this.groupRent.Controls.Add(this.label3);
            this.groupRent.Controls.Add(this.lblSpFullCredit);
            this.groupRent.Controls.Add(this.panel4);
            this.groupRent.Controls.Add(this.lblExemptPropertyTax);
            this.groupRent.Controls.Add(this.chkSpFullCredit);
            this.groupRent.Controls.Add(this.panel1);
            this.groupRent.Controls.Add(this.panel3);
            this.groupRent.Controls.Add(this.panel2);
            this.groupRent.Location = new System.Drawing.Point(15, 721);
            this.groupRent.Name = "groupRent";
            this.groupRent.Size = new System.Drawing.Size(521, 324);
            this.groupRent.TabIndex = 3;
            this.groupRent.TabStop = false;
            // 
            // groupMilitary
            // 
            this.groupMilitary.Controls.Add(this.groupTpActiveMilitary);
            this.groupMilitary.Controls.Add(this.groupSpActiveMilitary);
            this.groupMilitary.Location = new System.Drawing.Point(15, 282);
            this.groupMilitary.Name = "groupMilitary";
            this.groupMilitary.Size = new System.Drawing.Size(521, 433);
            this.groupMilitary.TabIndex = 2;
            this.groupMilitary.TabStop = false;
            // 
            // groupGeneral
            // 
            this.groupGeneral.Controls.Add(this.label8);
            this.groupGeneral.Controls.Add(this.txtPrivateMailbox);
            this.groupGeneral.Controls.Add(this.groupNameAddressDifferent);
            this.groupGeneral.Controls.Add(this.chkNameOrAddressChanged);
            this.groupGeneral.Location = new System.Drawing.Point(15, 111);
            this.groupGeneral.Name = "groupGeneral";
            this.groupGeneral.Size = new System.Drawing.Size(520, 174);
            this.groupGeneral.TabIndex = 1;
            this.groupGeneral.TabStop = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(10, 147);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(342, 17);
            this.label8.TabIndex = 15;
            this.label8.Text = "If you have a Private Mailbox, enter the number here:";
            // 
            // txtPrivateMailbox
            // 
            this.txtPrivateMailbox.Location = new System.Drawing.Point(414, 144);
            this.txtPrivateMailbox.MaxLength = 6;
            this.txtPrivateMailbox.Name = "txtPrivateMailbox";
            this.txtPrivateMailbox.Size = new System.Drawing.Size(69, 23);
            this.txtPrivateMailbox.TabIndex = 2;
            // 
            // groupEfile
            // 
            this.groupEfile.Controls.Add(this.rdoBtn_No);
            this.groupEfile.Controls.Add(this.rdoBtn_Yes);
            this.groupEfile.Controls.Add(this.lblDoYouWantToEfile);
            this.groupEfile.Location = new System.Drawing.Point(16, 50);
            this.groupEfile.Name = "groupEfile";
            this.groupEfile.Size = new System.Drawing.Size(520, 55);
            this.groupEfile.TabIndex = 0;
            this.groupEfile.TabStop = false;
            // 
            // groupRent2
            // 
            this.groupRent2.Controls.Add(this.groupCaResidences);
            this.groupRent2.Controls.Add(this.groupLandlordInfo);
            this.groupRent2.Location = new System.Drawing.Point(15, 1051);
            this.groupRent2.Name = "groupRent2";
            this.groupRent2.Size = new System.Drawing.Size(521, 782);
            this.groupRent2.TabIndex = 4;
            this.groupRent2.TabStop = false;
            // 
            // groupCaResidences
            // 
            this.groupCaResidences.Controls.Add(this.groupBAddress);
            this.groupCaResidences.Controls.Add(this.groupAAddress);
            this.groupCaResidences.Location = new System.Drawing.Point(6, 22);
            this.groupCaResidences.Name = "groupCaResidences";
            this.groupCaResidences.Size = new System.Drawing.Size(495, 377);
            this.groupCaResidences.TabIndex = 0;
            this.groupCaResidences.TabStop = false;
            this.groupCaResidences.Text = resources.GetString("groupCaResidences.Text");
            // 
            // groupBAddress
            // 
            this.groupBAddress.Controls.Add(this.txtGrpBCityStateZip);
            this.groupBAddress.Controls.Add(this.mskdBDateRented_To);
            this.groupBAddress.Controls.Add(this.label9);
            this.groupBAddress.Controls.Add(this.mskdBDateRented_From);
            this.groupBAddress.Controls.Add(this.lblBDateRented_To);
            this.groupBAddress.Controls.Add(this.lblBDateRented_From);
            this.groupBAddress.Controls.Add(this.lblBDatesRented);
            this.groupBAddress.Controls.Add(this.lblGrpBAddress);
            this.groupBAddress.Controls.Add(this.txtBAddress);
            this.groupBAddress.Location = new System.Drawing.Point(8, 226);
            this.groupBAddress.Name = "groupBAddress";
            this.groupBAddress.Size = new System.Drawing.Size(477, 143);
            this.groupBAddress.TabIndex = 1;
            this.groupBAddress.TabStop = false;
            this.groupBAddress.Text = "B";
            // 
            // txtGrpBCityStateZip
            // 
            this.txtGrpBCityStateZip.Location = new System.Drawing.Point(251, 106);
            this.txtGrpBCityStateZip.MaxLength = 25;
            this.txtGrpBCityStateZip.Name = "txtGrpBCityStateZip";
            this.txtGrpBCityStateZip.Size = new System.Drawing.Size(191, 23);
            this.txtGrpBCityStateZip.TabIndex = 3;
            // 
            // mskdBDateRented_To
            // 
            this.mskdBDateRented_To.Location = new System.Drawing.Point(299, 55);
            this.mskdBDateRented_To.Mask = "00/00/0000";
            this.mskdBDateRented_To.Name = "mskdBDateRented_To";
            this.mskdBDateRented_To.Size = new System.Drawing.Size(100, 23);
            this.mskdBDateRented_To.TabIndex = 2;
            this.mskdBDateRented_To.ValidatingType = typeof(System.DateTime);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(6, 89);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(249, 40);
            this.label9.TabIndex = 48;
            this.label9.Text = "Combined city, state, and zip code of rented residence 2:";
            // 
            // mskdBDateRented_From
            // 
            this.mskdBDateRented_From.Location = new System.Drawing.Point(158, 55);
            this.mskdBDateRented_From.Mask = "00/00/0000";
            this.mskdBDateRented_From.Name = "mskdBDateRented_From";
            this.mskdBDateRented_From.Size = new System.Drawing.Size(100, 23);
            this.mskdBDateRented_From.TabIndex = 1;
            this.mskdBDateRented_From.ValidatingType = typeof(System.DateTime);
            // 
            // lblBDateRented_To
            // 
            this.lblBDateRented_To.AutoSize = true;
            this.lblBDateRented_To.Location = new System.Drawing.Point(264, 58);
            this.lblBDateRented_To.Name = "lblBDateRented_To";
            this.lblBDateRented_To.Size = new System.Drawing.Size(29, 17);
            this.lblBDateRented_To.TabIndex = 36;
            this.lblBDateRented_To.Text = "To:";
            // 
            // lblBDateRented_From
            // 
            this.lblBDateRented_From.AutoSize = true;
            this.lblBDateRented_From.Location = new System.Drawing.Point(108, 58);
            this.lblBDateRented_From.Name = "lblBDateRented_From";
            this.lblBDateRented_From.Size = new System.Drawing.Size(44, 17);
            this.lblBDateRented_From.TabIndex = 35;
            this.lblBDateRented_From.Text = "From:";
            // 
            // lblBDatesRented
            // 
            this.lblBDatesRented.AutoSize = true;
            this.lblBDatesRented.Location = new System.Drawing.Point(8, 58);
            this.lblBDatesRented.Name = "lblBDatesRented";
            this.lblBDatesRented.Size = new System.Drawing.Size(94, 17);
            this.lblBDatesRented.TabIndex = 34;
            this.lblBDatesRented.Text = "Dates rented:";
            // 
            // lblGrpBAddress
            // 
            this.lblGrpBAddress.AutoSize = true;
            this.lblGrpBAddress.Location = new System.Drawing.Point(8, 25);
            this.lblGrpBAddress.Name = "lblGrpBAddress";
            this.lblGrpBAddress.Size = new System.Drawing.Size(102, 17);
            this.lblGrpBAddress.TabIndex = 28;
            this.lblGrpBAddress.Text = "Street Address";
            // 
            // txtBAddress
            // 
            this.txtBAddress.Location = new System.Drawing.Point(116, 22);
            this.txtBAddress.MaxLength = 24;
            this.txtBAddress.Name = "txtBAddress";
            this.txtBAddress.Size = new System.Drawing.Size(326, 23);
            this.txtBAddress.TabIndex = 0;
            // 
            // groupAAddress
            // 
            this.groupAAddress.Controls.Add(this.mskdADateRented_To);
            this.groupAAddress.Controls.Add(this.mskdADateRented_From);
            this.groupAAddress.Controls.Add(this.lblADatesRented_To);
            this.groupAAddress.Controls.Add(this.lblADatesRented_From);
            this.groupAAddress.Controls.Add(this.lblADatesRented);
            this.groupAAddress.Controls.Add(this.lblGrpAStreetAddress);
            this.groupAAddress.Controls.Add(this.txtAAddress);
            this.groupAAddress.Controls.Add(this.txtGrpACityStateZip);
            this.groupAAddress.Controls.Add(this.lblGrpACity);
            this.groupAAddress.Location = new System.Drawing.Point(8, 74);
            this.groupAAddress.Name = "groupAAddress";
            this.groupAAddress.Size = new System.Drawing.Size(477, 146);
            this.groupAAddress.TabIndex = 0;
            this.groupAAddress.TabStop = false;
            this.groupAAddress.Text = "A";
            // 
            // mskdADateRented_To
            // 
            this.mskdADateRented_To.Location = new System.Drawing.Point(297, 56);
            this.mskdADateRented_To.Mask = "00/00/0000";
            this.mskdADateRented_To.Name = "mskdADateRented_To";
            this.mskdADateRented_To.Size = new System.Drawing.Size(100, 23);
            this.mskdADateRented_To.TabIndex = 2;
            this.mskdADateRented_To.ValidatingType = typeof(System.DateTime);
            // 
            // mskdADateRented_From
            // 
            this.mskdADateRented_From.Location = new System.Drawing.Point(156, 56);
            this.mskdADateRented_From.Mask = "00/00/0000";
            this.mskdADateRented_From.Name = "mskdADateRented_From";
            this.mskdADateRented_From.Size = new System.Drawing.Size(100, 23);
            this.mskdADateRented_From.TabIndex = 1;
            this.mskdADateRented_From.ValidatingType = typeof(System.DateTime);
            // 
            // lblADatesRented_To
            // 
            this.lblADatesRented_To.AutoSize = true;
            this.lblADatesRented_To.Location = new System.Drawing.Point(262, 59);
            this.lblADatesRented_To.Name = "lblADatesRented_To";
            this.lblADatesRented_To.Size = new System.Drawing.Size(29, 17);
            this.lblADatesRented_To.TabIndex = 31;
            this.lblADatesRented_To.Text = "To:";
            // 
            // lblADatesRented_From
            // 
            this.lblADatesRented_From.AutoSize = true;
            this.lblADatesRented_From.Location = new System.Drawing.Point(106, 59);
            this.lblADatesRented_From.Name = "lblADatesRented_From";
            this.lblADatesRented_From.Size = new System.Drawing.Size(44, 17);
            this.lblADatesRented_From.TabIndex = 30;
            this.lblADatesRented_From.Text = "From:";
            // 
            // lblADatesRented
            // 
            this.lblADatesRented.AutoSize = true;
            this.lblADatesRented.Location = new System.Drawing.Point(6, 59);
            this.lblADatesRented.Name = "lblADatesRented";
            this.lblADatesRented.Size = new System.Drawing.Size(94, 17);
            this.lblADatesRented.TabIndex = 29;
            this.lblADatesRented.Text = "Dates rented:";
            // 
            // lblGrpAStreetAddress
            // 
            this.lblGrpAStreetAddress.AutoSize = true;
            this.lblGrpAStreetAddress.Location = new System.Drawing.Point(6, 25);
            this.lblGrpAStreetAddress.Name = "lblGrpAStreetAddress";
            this.lblGrpAStreetAddress.Size = new System.Drawing.Size(102, 17);
            this.lblGrpAStreetAddress.TabIndex = 28;
            this.lblGrpAStreetAddress.Text = "Street Address";
            // 
            // txtAAddress
            // 
            this.txtAAddress.Location = new System.Drawing.Point(114, 22);
            this.txtAAddress.MaxLength = 24;
            this.txtAAddress.Name = "txtAAddress";
            this.txtAAddress.Size = new System.Drawing.Size(328, 23);
            this.txtAAddress.TabIndex = 0;
            // 
            // txtGrpACityStateZip
            // 
            this.txtGrpACityStateZip.Location = new System.Drawing.Point(251, 106);
            this.txtGrpACityStateZip.MaxLength = 25;
            this.txtGrpACityStateZip.Name = "txtGrpACityStateZip";
            this.txtGrpACityStateZip.Size = new System.Drawing.Size(191, 23);
            this.txtGrpACityStateZip.TabIndex = 3;
            // 
            // lblGrpACity
            // 
            this.lblGrpACity.Location = new System.Drawing.Point(6, 89);
            this.lblGrpACity.Name = "lblGrpACity";
            this.lblGrpACity.Size = new System.Drawing.Size(239, 40);
            this.lblGrpACity.TabIndex = 23;
            this.lblGrpACity.Text = "Combined city, state, and zip code of rented residence 1:";
            // 
            // groupLandlordInfo
            // 
            this.groupLandlordInfo.Controls.Add(this.groupBLandlordInfo);
            this.groupLandlordInfo.Controls.Add(this.groupALandlordInfo);
            this.groupLandlordInfo.Location = new System.Drawing.Point(5, 406);
            this.groupLandlordInfo.Name = "groupLandlordInfo";
            this.groupLandlordInfo.Size = new System.Drawing.Size(496, 367);
            this.groupLandlordInfo.TabIndex = 1;
            this.groupLandlordInfo.TabStop = false;
            this.groupLandlordInfo.Text = "Enter the name, address, and telephone number of your landlord(s) or the person(" +
    "s) to whom you paid rent for the residence(s)  listed above.";
            // 
            // groupBLandlordInfo
            // 
            this.groupBLandlordInfo.Controls.Add(this.txtLanlord2CityStateZip);
            this.groupBLandlordInfo.Controls.Add(this.mskdTelephone_B);
            this.groupBLandlordInfo.Controls.Add(this.label11);
            this.groupBLandlordInfo.Controls.Add(this.txtStreetAddress_B);
            this.groupBLandlordInfo.Controls.Add(this.lblStreetAddress_B);
            this.groupBLandlordInfo.Controls.Add(this.lblTelephone_B);
            this.groupBLandlordInfo.Controls.Add(this.lblName_B);
            this.groupBLandlordInfo.Controls.Add(this.txtName_B);
            this.groupBLandlordInfo.Location = new System.Drawing.Point(9, 193);
            this.groupBLandlordInfo.Name = "groupBLandlordInfo";
            this.groupBLandlordInfo.Size = new System.Drawing.Size(478, 154);
            this.groupBLandlordInfo.TabIndex = 1;
            this.groupBLandlordInfo.TabStop = false;
            this.groupBLandlordInfo.Text = "B";
            // 
            // txtLanlord2CityStateZip
            // 
            this.txtLanlord2CityStateZip.Location = new System.Drawing.Point(211, 115);
            this.txtLanlord2CityStateZip.MaxLength = 18;
            this.txtLanlord2CityStateZip.Name = "txtLanlord2CityStateZip";
            this.txtLanlord2CityStateZip.Size = new System.Drawing.Size(256, 23);
            this.txtLanlord2CityStateZip.TabIndex = 3;
            // 
            // mskdTelephone_B
            // 
            this.mskdTelephone_B.Location = new System.Drawing.Point(368, 22);
            this.mskdTelephone_B.Mask = "(999) 000-0000";
            this.mskdTelephone_B.Name = "mskdTelephone_B";
            this.mskdTelephone_B.Size = new System.Drawing.Size(100, 23);
            this.mskdTelephone_B.TabIndex = 1;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(6, 102);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(200, 40);
            this.label11.TabIndex = 63;
            this.label11.Text = "Landlord 2 combined city, state, and zip code:";
            // 
            // txtStreetAddress_B
            // 
            this.txtStreetAddress_B.Location = new System.Drawing.Point(114, 63);
            this.txtStreetAddress_B.MaxLength = 19;
            this.txtStreetAddress_B.Name = "txtStreetAddress_B";
            this.txtStreetAddress_B.Size = new System.Drawing.Size(263, 23);
            this.txtStreetAddress_B.TabIndex = 2;
            // 
            // lblStreetAddress_B
            // 
            this.lblStreetAddress_B.AutoSize = true;
            this.lblStreetAddress_B.Location = new System.Drawing.Point(6, 66);
            this.lblStreetAddress_B.Name = "lblStreetAddress_B";
            this.lblStreetAddress_B.Size = new System.Drawing.Size(106, 17);
            this.lblStreetAddress_B.TabIndex = 30;
            this.lblStreetAddress_B.Text = "Street Address:";
            // 
            // lblTelephone_B
            // 
            this.lblTelephone_B.AutoSize = true;
            this.lblTelephone_B.Location = new System.Drawing.Point(286, 25);
            this.lblTelephone_B.Name = "lblTelephone_B";
            this.lblTelephone_B.Size = new System.Drawing.Size(80, 17);
            this.lblTelephone_B.TabIndex = 29;
            this.lblTelephone_B.Text = "Telephone:";
            // 
            // lblName_B
            // 
            this.lblName_B.AutoSize = true;
            this.lblName_B.Location = new System.Drawing.Point(6, 25);
            this.lblName_B.Name = "lblName_B";
            this.lblName_B.Size = new System.Drawing.Size(49, 17);
            this.lblName_B.TabIndex = 28;
            this.lblName_B.Text = "Name:";
            // 
            // txtName_B
            // 
            this.txtName_B.Location = new System.Drawing.Point(57, 22);
            this.txtName_B.MaxLength = 20;
            this.txtName_B.Name = "txtName_B";
            this.txtName_B.Size = new System.Drawing.Size(218, 23);
            this.txtName_B.TabIndex = 0;
            // 
            // groupALandlordInfo
            // 
            this.groupALandlordInfo.Controls.Add(this.txtLanlord1CityStateZip);
            this.groupALandlordInfo.Controls.Add(this.mskdTelephone_A);
            this.groupALandlordInfo.Controls.Add(this.label10);
            this.groupALandlordInfo.Controls.Add(this.txtStreetAddress_A);
            this.groupALandlordInfo.Controls.Add(this.lblStreetAddress_A);
            this.groupALandlordInfo.Controls.Add(this.lblTelephone_A);
            this.groupALandlordInfo.Controls.Add(this.lblName_A);
            this.groupALandlordInfo.Controls.Add(this.txtName_A);
            this.groupALandlordInfo.Location = new System.Drawing.Point(8, 38);
            this.groupALandlordInfo.Name = "groupALandlordInfo";
            this.groupALandlordInfo.Size = new System.Drawing.Size(478, 149);
            this.groupALandlordInfo.TabIndex = 0;
            this.groupALandlordInfo.TabStop = false;
            this.groupALandlordInfo.Text = "A";
            // 
            // txtLanlord1CityStateZip
            // 
            this.txtLanlord1CityStateZip.Location = new System.Drawing.Point(212, 115);
            this.txtLanlord1CityStateZip.MaxLength = 18;
            this.txtLanlord1CityStateZip.Name = "txtLanlord1CityStateZip";
            this.txtLanlord1CityStateZip.Size = new System.Drawing.Size(256, 23);
            this.txtLanlord1CityStateZip.TabIndex = 3;
            // 
            // mskdTelephone_A
            // 
            this.mskdTelephone_A.Location = new System.Drawing.Point(368, 22);
            this.mskdTelephone_A.Mask = "(999) 000-0000";
            this.mskdTelephone_A.Name = "mskdTelephone_A";
            this.mskdTelephone_A.Size = new System.Drawing.Size(100, 23);
            this.mskdTelephone_A.TabIndex = 1;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(6, 100);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(200, 41);
            this.label10.TabIndex = 55;
            this.label10.Text = "Landlord 1 combined city, state, and zip code:";
            // 
            // txtStreetAddress_A
            // 
            this.txtStreetAddress_A.Location = new System.Drawing.Point(114, 63);
            this.txtStreetAddress_A.MaxLength = 19;
            this.txtStreetAddress_A.Name = "txtStreetAddress_A";
            this.txtStreetAddress_A.Size = new System.Drawing.Size(285, 23);
            this.txtStreetAddress_A.TabIndex = 2;
            // 
            // lblStreetAddress_A
            // 
            this.lblStreetAddress_A.AutoSize = true;
            this.lblStreetAddress_A.Location = new System.Drawing.Point(6, 66);
            this.lblStreetAddress_A.Name = "lblStreetAddress_A";
            this.lblStreetAddress_A.Size = new System.Drawing.Size(106, 17);
            this.lblStreetAddress_A.TabIndex = 30;
            this.lblStreetAddress_A.Text = "Street Address:";
            // 
            // lblTelephone_A
            // 
            this.lblTelephone_A.AutoSize = true;
            this.lblTelephone_A.Location = new System.Drawing.Point(286, 25);
            this.lblTelephone_A.Name = "lblTelephone_A";
            this.lblTelephone_A.Size = new System.Drawing.Size(80, 17);
            this.lblTelephone_A.TabIndex = 29;
            this.lblTelephone_A.Text = "Telephone:";
            // 
            // lblName_A
            // 
            this.lblName_A.AutoSize = true;
            this.lblName_A.Location = new System.Drawing.Point(6, 25);
            this.lblName_A.Name = "lblName_A";
            this.lblName_A.Size = new System.Drawing.Size(49, 17);
            this.lblName_A.TabIndex = 28;
            this.lblName_A.Text = "Name:";
            // 
            // txtName_A
            // 
            this.txtName_A.Location = new System.Drawing.Point(57, 22);
            this.txtName_A.MaxLength = 20;
            this.txtName_A.Name = "txtName_A";
            this.txtName_A.Size = new System.Drawing.Size(218, 23);
            this.txtName_A.TabIndex = 0;
            // 
            // CA
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "CA";
            this.Size = new System.Drawing.Size(605, 340);
            this.Title = "California State Interview:";
            this.dataPanel.ResumeLayout(false);
            this.dataPanel.PerformLayout();
            this.panelContents.ResumeLayout(false);
            this.groupNameAddressDifferent.ResumeLayout(false);
            this.groupNameAddressDifferent.PerformLayout();
            this.groupTpActiveMilitary.ResumeLayout(false);
            this.groupTpActiveMilitary.PerformLayout();
            this.groupTpMilitaryType.ResumeLayout(false);
            this.groupTpMilitaryType.PerformLayout();
            this.groupSpActiveMilitary.ResumeLayout(false);
            this.groupSpActiveMilitary.PerformLayout();
            this.groupSpMilitaryType.ResumeLayout(false);
            this.groupSpMilitaryType.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupRent.ResumeLayout(false);
            this.groupRent.PerformLayout();
            this.groupMilitary.ResumeLayout(false);
            this.groupGeneral.ResumeLayout(false);
            this.groupGeneral.PerformLayout();
            this.groupEfile.ResumeLayout(false);
            this.groupEfile.PerformLayout();
            this.groupRent2.ResumeLayout(false);
            this.groupCaResidences.ResumeLayout(false);
            this.groupBAddress.ResumeLayout(false);
            this.groupBAddress.PerformLayout();
            this.groupAAddress.ResumeLayout(false);
            this.groupAAddress.PerformLayout();
            this.groupLandlordInfo.ResumeLayout(false);
            this.groupBLandlordInfo.ResumeLayout(false);
            this.groupBLandlordInfo.PerformLayout();
            this.groupALandlordInfo.ResumeLayout(false);
            this.groupALandlordInfo.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
