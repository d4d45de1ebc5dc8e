/*
 * Defines an interview screen that collects answers about a home the user claims a credit for, the
 * landlord's name and address, and real property tax details. It moves these to and from a DCLogic
 * object through the Data property: reading Data builds a new DCLogic from the controls, and
 * writing Data copies one back into them. Leave handlers on the zip, city and state boxes look up
 * the first five zip characters through the inherited GetZipcodeInformation. On a miss or a
 * mismatch they show ZipCodeInfoChange, and an accepted answer fills city and state and is saved
 * through ZipCodeDataProvider. SetValidationInfo marks the three amount boxes as currency fields.
 */
namespace FenteDor.LorviLin.Interview.UI.States
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using FenteDor.LorviLin.Interview.Logic;
    using FenteDor.LorviLin.Interview.Logic.States;
    using FenteDor.LorviLin.Interview.UI.Screens;

    public class DC : TitleInterviewPanel
    {
        /// <summary>
        /// Also assigned to the control's Name in InitializeComponent.
        /// </summary>
        public const string SCREEN_KEY = "DC";
        /// <summary>
        /// Holds the last DCLogic built by the Data getter or passed to its setter; each get
        /// replaces it with a new object.
        /// </summary>
        private DCLogic data;
        #region Designer
        private System.ComponentModel.IContainer components;

        #region Components on Screen
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblRentSupplementsReceived;
        /// <summary>
        /// rbHouse, rbApartment and rbRoomingHouse sit directly in groupBox1, so WinForms makes
        /// them one exclusive group, while each Yes/No pair sits in its own panel (panel1 to
        /// panel4) so the pairs don't uncheck one another.
        /// </summary>
        private System.Windows.Forms.RadioButton rbRoomingHouse;
        private System.Windows.Forms.RadioButton rbApartment;
        private System.Windows.Forms.Label lblRentPaid;
        private System.Windows.Forms.RadioButton rbHouse;
        private System.Windows.Forms.Label lblSubsidizedHousing;
        private System.Windows.Forms.Label lblTypeOfProperty;
        private System.Windows.Forms.Label lblRentForEntireYear;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.RadioButton rbSubsidizedNo;
        private System.Windows.Forms.RadioButton rbSubsidizedYes;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rbRentSupplementsNo;
        private System.Windows.Forms.RadioButton rbRentSupplementsYes;
        private System.Windows.Forms.Label lblRentSupplements;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rbRentOrOwnEntireYearNo;
        private System.Windows.Forms.RadioButton rbRentOwnEntireYearYes;
        private TextBox txtbxLotNo;
        private Label lblLotNo;
        private TextBox txtbxSuffixNo;
        private Label lblSuffixNum;
        private TextBox txtbxSquareNum;
        private Label lblSquareNum;
        private Label lblPRTaxBillInfo;
        private Label lblRealPropertyTax;
        private Label lblLandLordName;
        private TextBox txtRentPaid;
        private TextBox txtRentSupplements;
        private TextBox txtDCRealTax;
        private GroupBox groupBox2;
        private Label label4;
        private TextBox txtbxAptNo;
        /// <summary>
        /// Its mask is "(999) 000-0000", so the area code digits are optional and the seven-digit
        /// number is required.
        /// </summary>
        private MaskedTextBox msktxtbxPhone;
        private Label lblAptNo;
        private Label lblTelephone;
        /// <summary>
        /// Its mask is "LL", two letters, which the state Leave handler compares case-insensitively
        /// with the stored state.
        /// </summary>
        private MaskedTextBox msktxtbxState;
        private Label label3;
        private Label label2;
        private TextBox txtbxCity;
        /// <summary>
        /// Its mask is "00000-9999": five required digits plus an optional four-digit extension;
        /// only the first five characters are used for lookups.
        /// </summary>
        private MaskedTextBox msktxtboxZipCode;
        private Label label1;
        private TextBox txtbxAddress2;
        private TextBox txtbxAddress1;
        private Label lblAddress;
        private TextBox txtbxLandlordName;
        private Label lblElectronicallyFile;
        private Panel panel4;
        private RadioButton rbElecFileNo;
        private RadioButton rbElecFileYes;
        #endregion

        #endregion
        #region constructor
        /// <summary>
        /// InitializeComponent also wires the Leave handlers for the zip, city and state boxes, so
        /// lookups start only after construction.
        /// </summary>
        public DC()
        {
            InitializeComponent();
        }
        #endregion

        #region getter setter
        /// <summary>
        /// Reading returns a fresh snapshot of the controls; writing expects a DCLogic and redraws
        /// every control from it.
        /// </summary>
        public override XMLBean Data
        {
            get
            {
                // A new object on each get means callers never share state with an earlier
                // snapshot.
                data = new DCLogic();
                data.Address1 = this.txtbxAddress1.Text;
                data.Address2 = this.txtbxAddress2.Text;
                data.AmountRentSupplements = this.txtRentSupplements.Text;
                data.AptNo = this.txtbxAptNo.Text;
                data.City = this.txtbxCity.Text;
                data.DCRealtax = this.txtDCRealTax.Text;
                // Every Yes/No answer is read from its Yes button alone, so a pair with neither
                // button checked is stored as false.
                data.DoYouWantToEfile = this.rbElecFileYes.Checked;
                // Property type is coded 1 = house, 2 = apartment, 3 = rooming house; if none is
                // checked the field keeps the new DCLogic's initial value.
                if(this.rbHouse.Checked)
                {
                    data.HouseApartmentOrRoomingHouse = 1;
                }
                else if(this.rbApartment.Checked)
                {
                    data.HouseApartmentOrRoomingHouse = 2;
                }
                else if (this.rbRoomingHouse.Checked)
                {
                    data.HouseApartmentOrRoomingHouse = 3;
                }
                data.LandlordName = this.txtbxLandlordName.Text;
                data.LotNo = this.txtbxLotNo.Text;
                data.Phone = this.msktxtbxPhone.Text;
                data.RentOwnEntireYear = this.rbRentOwnEntireYearYes.Checked;
                data.RentPaid = this.txtRentPaid.Text;
                data.RentSupplements = this.rbRentSupplementsYes.Checked;
                data.SquareNum = this.txtbxSquareNum.Text;
                data.State = this.msktxtbxState.Text;
                data.Subsidized = this.rbSubsidizedYes.Checked;
                data.SuffixNo = this.txtbxSuffixNo.Text;
                data.ZipCode = this.msktxtboxZipCode.Text;
                return data;
            }
            set
            {
                // A value that isn't a DCLogic makes this cast throw InvalidCastException.
                data = (DCLogic)value;
                this.txtbxAddress1.Text = data.Address1;
                this.txtbxAddress2.Text = data.Address2;
                this.txtRentSupplements.Text = data.AmountRentSupplements;
                this.txtbxAptNo.Text = data.AptNo;
                this.txtbxCity.Text = data.City;
                this.txtDCRealTax.Text = data.DCRealtax;
                this.rbElecFileYes.Checked = data.DoYouWantToEfile;
                // Both buttons of each pair are set, so a false value shows "No" rather than a
                // blank pair. Example: a get with neither button checked stores false, and setting
                // it back checks "No".
                this.rbElecFileNo.Checked = !data.DoYouWantToEfile;
                // Any code other than 1, 2 or 3 leaves the property-type buttons unchecked.
                this.rbHouse.Checked = this.rbApartment.Checked = this.rbRoomingHouse.Checked = false;
                if(data.HouseApartmentOrRoomingHouse == 1)
                {
                    this.rbHouse.Checked = true;
                }
                else if(data.HouseApartmentOrRoomingHouse == 2)
                {
                    this.rbApartment.Checked = true;
                }
                else if(data.HouseApartmentOrRoomingHouse == 3)
                {
                    this.rbRoomingHouse.Checked = true;
                }
                this.txtbxLandlordName.Text = data.LandlordName;
                this.txtbxLotNo.Text = data.LotNo;
                this.msktxtbxPhone.Text = data.Phone;
                this.rbRentOwnEntireYearYes.Checked = data.RentOwnEntireYear;
                this.rbRentOrOwnEntireYearNo.Checked = !data.RentOwnEntireYear;
                this.txtRentPaid.Text = data.RentPaid;
                this.rbRentSupplementsYes.Checked = data.RentSupplements;
                this.rbRentSupplementsNo.Checked = !data.RentSupplements;
                this.txtbxSquareNum.Text = data.SquareNum;
                this.msktxtbxState.Text = data.State;
                this.rbSubsidizedYes.Checked = data.Subsidized;
                this.rbSubsidizedNo.Checked = !data.Subsidized;
                this.txtbxSuffixNo.Text = data.SuffixNo;
                this.msktxtboxZipCode.Text = data.ZipCode;
            }
        }
        #endregion
        #region events
        private void msktxtbxPhone_MaskInputRejected(object sender, MaskInputRejectedEventArgs e)
        {

        }

        /// <summary>
        /// update the zip code if valid or launch the request to change
        /// on leave of the masked textbox with zip code
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void msktxtboxZipCode_Leave(object sender, EventArgs e)
        {
            // Looks up the typed zip; if the lookup fails, asks the user for its city and state
            // and inserts them as a new record.
            ZipCodeInfo zipCodeInfo = new ZipCodeInfo();
            string zip;
            // Text shorter than five characters gives an empty zip and the handler returns at
            // once; "20001-1234" gives "20001".
            zip = msktxtboxZipCode.Text.Length >= 5 ? msktxtboxZipCode.Text.Substring(0, 5).Trim() : "";
            if (zip.Length == 0) return;
            zipCodeInfo.Zip = zip;
            zipCodeInfo.Found = false;
            // The lookup fills zipCodeInfo through the ref parameter; its true result means City
            // and State are usable.
            if (GetZipcodeInformation(ref zipCodeInfo))
            {
                txtbxCity.Text = zipCodeInfo.City;
                msktxtbxState.Text = zipCodeInfo.State;
            }
            else
            {
                ZipCodeInfoChange dlg = new ZipCodeInfoChange(zip);
                // Only a Yes answer changes anything; any other result leaves city, state and
                // stored records untouched.
                if (dlg.ShowDialog() == DialogResult.Yes)
                {
                    txtbxCity.Text = dlg.City;
                    msktxtbxState.Text = dlg.State;
                    zipCodeInfo.City = dlg.City;
                    zipCodeInfo.State = dlg.State;
                    zipCodeInfo.Zip = zip;
                    // The record is inserted only when city, state and zip are all non-empty, so a
                    // dialog accepted with a blank field updates the screen but saves nothing.
                    if (zipCodeInfo.City.Length > 0 & zipCodeInfo.State.Length > 0 & zipCodeInfo.Zip.Length > 0)
                    {
                        ZipCodeDataProvider provider = new ZipCodeDataProvider();
                        provider.InsertZipcodeRecord(zipCodeInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when the user changed the city text; a known zip whose stored city differs
        /// from the typed one opens the dialog with both versions.
        /// </summary>
        private void txtbxCity_Leave(object sender, EventArgs e)
        {
            // Update the city and the state if the ZIP code is valid and
            // the ZIP CODE, CITY or STATE have been changed
            if (txtbxCity.Modified)
            {
                ZipCodeInfo zipCodeInfo = new ZipCodeInfo();
                string zip;
                zip = msktxtboxZipCode.Text.Length >= 5 ? msktxtboxZipCode.Text.Substring(0, 5).Trim() : "";
                if (zip.Length == 0) return;
                zipCodeInfo.Zip = zip;
                zipCodeInfo.Found = false;
                if (GetZipcodeInformation(ref zipCodeInfo))
                {
                    // The comparison ignores case, so "washington" against a stored "Washington"
                    // opens no dialog.
                    if (string.Compare(txtbxCity.Text, zipCodeInfo.City, true) != 0)
                    {
                        ZipCodeInfoChange dlg = new ZipCodeInfoChange(zip, zipCodeInfo.City, zipCodeInfo.State, txtbxCity.Text, msktxtbxState.Text);
                        if (dlg.ShowDialog() == DialogResult.Yes)
                        {
                            txtbxCity.Text = dlg.City;
                            msktxtbxState.Text = dlg.State;
                            zipCodeInfo.City = dlg.City;
                            zipCodeInfo.State = dlg.State;
                            zipCodeInfo.Zip = zip;
                            if (zipCodeInfo.City.Length > 0 & zipCodeInfo.State.Length > 0 & zipCodeInfo.Zip.Length > 0)
                            {
                                ZipCodeDataProvider provider = new ZipCodeDataProvider();
                                // Updates rather than inserts, because the zip was already found.
                                provider.UpdateZipcodeRecord(zipCodeInfo);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the city handler this has no Modified check, so it runs the lookup on every leave
        /// of the state box.
        /// </summary>
        private void msktxtbxState_Leave(object sender, EventArgs e)
        {
            ZipCodeInfo zipCodeInfo = new ZipCodeInfo();
            string zip;
            zip = msktxtboxZipCode.Text.Length >= 5 ? msktxtboxZipCode.Text.Substring(0, 5).Trim() : "";
            if (zip.Length == 0) return;
            zipCodeInfo.Zip = zip;
            zipCodeInfo.Found = false;
            if (GetZipcodeInformation(ref zipCodeInfo))
            {
                // Only the state is compared here; a differing city with a matching state opens no
                // dialog.
                if (string.Compare(msktxtbxState.Text, zipCodeInfo.State, true) != 0)
                {
                    ZipCodeInfoChange dlg = new ZipCodeInfoChange(zip, zipCodeInfo.City, zipCodeInfo.State, txtbxCity.Text, msktxtbxState.Text);
                    if (dlg.ShowDialog() == DialogResult.Yes)
                    {
                        txtbxCity.Text = dlg.City;
                        msktxtbxState.Text = dlg.State;
                        zipCodeInfo.City = dlg.City;
                        zipCodeInfo.State = dlg.State;
                        zipCodeInfo.Zip = zip;
                        if (zipCodeInfo.City.Length > 0 & zipCodeInfo.State.Length > 0 & zipCodeInfo.Zip.Length > 0)
                        {
                            ZipCodeDataProvider provider = new ZipCodeDataProvider();
                            provider.UpdateZipcodeRecord(zipCodeInfo);
                        }
                    }
                }
            }
        }
        #endregion
        #region validation

        /// <summary>
        /// Adds currency validation for the three amount boxes on top of whatever the base class
        /// sets for the control.
        /// </summary>
        public override void SetValidationInfo(Control c)
        {
            base.SetValidationInfo(c);

            string controlName = c.Name;
            // Matching is by control Name, so these strings must stay equal to the Name values
            // assigned in InitializeComponent.
            if (controlName == "txtRentPaid" || controlName == "txtRentSupplements" || controlName == "txtDCRealTax")
            {
                setValidation(Logic.Validation.Feature.ftCurrency);
                // Every amount box that fails currency validation shows this same message.
                validationContext.errorMessage = "Amount not valid";
            }
        }
        #endregion validation

        #region Designer methods
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed resources are released only on an explicit dispose; a finalizer call passes
            // false and skips them.
            if (disposing)
            {
                if (null != components)
                    components.Dispose();
            }
            // Runs in every case so the base panel frees its own resources.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            groupBox1 = new System.Windows.Forms.GroupBox();
            lblElectronicallyFile = new System.Windows.Forms.Label();
            panel4 = new System.Windows.Forms.Panel();
            rbElecFileNo = new RadioButton();
            rbElecFileYes = new RadioButton();
            groupBox2 = new System.Windows.Forms.GroupBox();
            label4 = new System.Windows.Forms.Label();
            txtbxAptNo = new System.Windows.Forms.TextBox();
            msktxtbxPhone = new System.Windows.Forms.MaskedTextBox();
            lblAptNo = new System.Windows.Forms.Label();
            lblTelephone = new System.Windows.Forms.Label();
            msktxtbxState = new System.Windows.Forms.MaskedTextBox();
            label3 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            txtbxCity = new System.Windows.Forms.TextBox();
            msktxtboxZipCode = new System.Windows.Forms.MaskedTextBox();
            label1 = new System.Windows.Forms.Label();
            txtbxAddress2 = new System.Windows.Forms.TextBox();
            txtbxAddress1 = new System.Windows.Forms.TextBox();
            lblAddress = new System.Windows.Forms.Label();
            txtbxLandlordName = new System.Windows.Forms.TextBox();
            lblLandLordName = new System.Windows.Forms.Label();
            txtDCRealTax = new System.Windows.Forms.TextBox();
            txtRentSupplements = new System.Windows.Forms.TextBox();
            txtRentPaid = new System.Windows.Forms.TextBox();
            txtbxLotNo = new System.Windows.Forms.TextBox();
            lblLotNo = new System.Windows.Forms.Label();
            txtbxSuffixNo = new System.Windows.Forms.TextBox();
            lblSuffixNum = new System.Windows.Forms.Label();
            txtbxSquareNum = new System.Windows.Forms.TextBox();
            lblSquareNum = new System.Windows.Forms.Label();
            lblPRTaxBillInfo = new System.Windows.Forms.Label();
            lblRealPropertyTax = new System.Windows.Forms.Label();
            lblRentSupplementsReceived = new System.Windows.Forms.Label();
            rbRoomingHouse = new System.Windows.Forms.RadioButton();
            rbApartment = new System.Windows.Forms.RadioButton();
            lblRentPaid = new System.Windows.Forms.Label();
            rbHouse = new System.Windows.Forms.RadioButton();
            lblSubsidizedHousing = new System.Windows.Forms.Label();
            lblTypeOfProperty = new System.Windows.Forms.Label();
            lblRentForEntireYear = new System.Windows.Forms.Label();
            panel3 = new System.Windows.Forms.Panel();
            rbSubsidizedNo = new System.Windows.Forms.RadioButton();
            rbSubsidizedYes = new System.Windows.Forms.RadioButton();
            panel2 = new System.Windows.Forms.Panel();
            rbRentSupplementsNo = new System.Windows.Forms.RadioButton();
            rbRentSupplementsYes = new System.Windows.Forms.RadioButton();
            lblRentSupplements = new System.Windows.Forms.Label();
            panel1 = new System.Windows.Forms.Panel();
            rbRentOrOwnEntireYearNo = new System.Windows.Forms.RadioButton();
            rbRentOwnEntireYearYes = new System.Windows.Forms.RadioButton();
            this.dataPanel.SuspendLayout();
            this.panelContents.SuspendLayout();
            this.groupBox1.SuspendLayout();
            panel4.SuspendLayout();
            groupBox2.SuspendLayout();
            panel3.SuspendLayout();
            panel2.SuspendLayout();
            panel1.SuspendLayout();
            this.SuspendLayout();
            this.lblTitle.Size = new System.Drawing.Size(244, 18);
            this.lblTitle.Text = "District Of Columbia State Interview:";
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(96, 490);
            // 
            // dataPanel
            // 
            this.dataPanel.AutoSize = false;
            this.dataPanel.Controls.Add(this.groupBox1);
            this.dataPanel.Size = new System.Drawing.Size(533, 465);
            this.dataPanel.Controls.SetChildIndex(this.groupBox1, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new System.Drawing.Point(15, 490);
            // 
            // panelContents
            // 
            this.panelContents.AutoSize = false;
            this.panelContents.Size = new System.Drawing.Size(540, 471);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.lblElectronicallyFile);
            this.groupBox1.Controls.Add(panel4);
            this.groupBox1.Controls.Add(groupBox2);
            this.groupBox1.Controls.Add(this.txtDCRealTax);
            this.groupBox1.Controls.Add(this.txtRentSupplements);
            this.groupBox1.Controls.Add(this.txtRentPaid);
            this.groupBox1.Controls.Add(this.txtbxLotNo);
            this.groupBox1.Controls.Add(this.lblLotNo);
            this.groupBox1.Controls.Add(this.txtbxSuffixNo);
            this.groupBox1.Controls.Add(this.lblSuffixNum);
            this.groupBox1.Controls.Add(this.txtbxSquareNum);
            this.groupBox1.Controls.Add(this.lblSquareNum);
            this.groupBox1.Controls.Add(this.lblPRTaxBillInfo);
            this.groupBox1.Controls.Add(this.lblRealPropertyTax);
            this.groupBox1.Controls.Add(this.lblRentSupplementsReceived);
            this.groupBox1.Controls.Add(this.rbRoomingHouse);
            this.groupBox1.Controls.Add(this.rbApartment);
            this.groupBox1.Controls.Add(this.lblRentPaid);
            this.groupBox1.Controls.Add(this.rbHouse);
            this.groupBox1.Controls.Add(this.lblSubsidizedHousing);
            this.groupBox1.Controls.Add(this.lblTypeOfProperty);
            this.groupBox1.Controls.Add(this.lblRentForEntireYear);
            this.groupBox1.Controls.Add(panel3);
            this.groupBox1.Controls.Add(panel2);
            this.groupBox1.Controls.Add(this.lblRentSupplements);
            this.groupBox1.Controls.Add(panel1);
            this.groupBox1.Location = new System.Drawing.Point(27, 40);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(484, 695);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // lblElectronicallyFile
            // 
            this.lblElectronicallyFile.AutoSize = true;
            this.lblElectronicallyFile.Location = new System.Drawing.Point(12, 646);
            this.lblElectronicallyFile.Name = "lblElectronicallyFile";
            this.lblElectronicallyFile.Size = new System.Drawing.Size(286, 17);
            this.lblElectronicallyFile.TabIndex = 43;
            this.lblElectronicallyFile.Text = "Do you want to electronically file this return?";
            // 
            // panel4
            // 
            panel4.Controls.Add(this.rbElecFileNo);
            panel4.Controls.Add(this.rbElecFileYes);
            panel4.Location = new System.Drawing.Point(304, 639);
            panel4.Name = "panel4";
            panel4.Size = new System.Drawing.Size(114, 33);
            panel4.TabIndex = 42;
            // 
            // rbElecFileNo
            // 
            this.rbElecFileNo.AutoSize = true;
            this.rbElecFileNo.Location = new System.Drawing.Point(59, 7);
            this.rbElecFileNo.Name = "rbElecFileNo";
            this.rbElecFileNo.Size = new System.Drawing.Size(44, 21);
            this.rbElecFileNo.TabIndex = 1;
            this.rbElecFileNo.TabStop = true;
            this.rbElecFileNo.Text = "No";
            this.rbElecFileNo.UseVisualStyleBackColor = true;
            // 
            // rbElecFileYes
            // 
            this.rbElecFileYes.AutoSize = true;
            this.rbElecFileYes.Location = new System.Drawing.Point(3, 7);
            this.rbElecFileYes.Name = "rbElecFileYes";
            this.rbElecFileYes.Size = new System.Drawing.Size(50, 21);
            this.rbElecFileYes.TabIndex = 0;
            this.rbElecFileYes.TabStop = true;
            this.rbElecFileYes.Text = "Yes";
            this.rbElecFileYes.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(label4);
            groupBox2.Controls.Add(this.txtbxAptNo);
            groupBox2.Controls.Add(this.msktxtbxPhone);
            groupBox2.Controls.Add(this.lblAptNo);
            groupBox2.Controls.Add(this.lblTelephone);
            groupBox2.Controls.Add(this.msktxtbxState);
            groupBox2.Controls.Add(label3);
            groupBox2.Controls.Add(label2);
            groupBox2.Controls.Add(this.txtbxCity);
            groupBox2.Controls.Add(this.msktxtboxZipCode);
            groupBox2.Controls.Add(label1);
            groupBox2.Controls.Add(this.txtbxAddress2);
            groupBox2.Controls.Add(this.txtbxAddress1);
            groupBox2.Controls.Add(this.lblAddress);
            groupBox2.Controls.Add(this.txtbxLandlordName);
            groupBox2.Controls.Add(this.lblLandLordName);
            groupBox2.Location = new System.Drawing.Point(17, 329);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(462, 194);
            groupBox2.TabIndex = 41;
            groupBox2.TabStop = false;
            groupBox2.Text = "Landlord Name and Address";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(358, 119);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(45, 17);
            label4.TabIndex = 46;
            label4.Text = "State:";
            // 
            // txtbxAptNo
            // 
            this.txtbxAptNo.Location = new System.Drawing.Point(387, 87);
            this.txtbxAptNo.MaxLength = 5;
            this.txtbxAptNo.Name = "txtbxAptNo";
            this.txtbxAptNo.Size = new System.Drawing.Size(50, 23);
            this.txtbxAptNo.TabIndex = 43;
            // 
            // msktxtbxPhone
            // 
            this.msktxtbxPhone.Location = new System.Drawing.Point(137, 145);
            this.msktxtbxPhone.Mask = "(999) 000-0000";
            this.msktxtbxPhone.Name = "msktxtbxPhone";
            this.msktxtbxPhone.Size = new System.Drawing.Size(100, 23);
            this.msktxtbxPhone.TabIndex = 42;
            // 
            // lblAptNo
            // 
            this.lblAptNo.AutoSize = true;
            this.lblAptNo.Location = new System.Drawing.Point(348, 90);
            this.lblAptNo.Name = "lblAptNo";
            this.lblAptNo.Size = new System.Drawing.Size(33, 17);
            this.lblAptNo.TabIndex = 45;
            this.lblAptNo.Text = "Apt:";
            // 
            // lblTelephone
            // 
            this.lblTelephone.AutoSize = true;
            this.lblTelephone.Location = new System.Drawing.Point(51, 148);
            this.lblTelephone.Name = "lblTelephone";
            this.lblTelephone.Size = new System.Drawing.Size(80, 17);
            this.lblTelephone.TabIndex = 44;
            this.lblTelephone.Text = "Telephone:";
            // 
            // msktxtbxState
            // 
            this.msktxtbxState.Location = new System.Drawing.Point(407, 116);
            this.msktxtbxState.Mask = "LL";
            this.msktxtbxState.Name = "msktxtbxState";
            this.msktxtbxState.Size = new System.Drawing.Size(30, 23);
            this.msktxtbxState.TabIndex = 41;
            this.msktxtbxState.Leave += new System.EventHandler(this.msktxtbxState_Leave);
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(217, 119);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(35, 17);
            label3.TabIndex = 40;
            label3.Text = "City:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(64, 119);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(67, 17);
            label2.TabIndex = 39;
            label2.Text = "Zip code:";
            // 
            // txtbxCity
            // 
            this.txtbxCity.Location = new System.Drawing.Point(258, 116);
            this.txtbxCity.MaxLength = 20;
            this.txtbxCity.Name = "txtbxCity";
            this.txtbxCity.Size = new System.Drawing.Size(94, 23);
            this.txtbxCity.TabIndex = 38;
            this.txtbxCity.Leave += new System.EventHandler(this.txtbxCity_Leave);
            // 
            // msktxtboxZipCode
            // 
            this.msktxtboxZipCode.Location = new System.Drawing.Point(137, 116);
            this.msktxtboxZipCode.Mask = "00000-9999";
            this.msktxtboxZipCode.Name = "msktxtboxZipCode";
            this.msktxtboxZipCode.Size = new System.Drawing.Size(74, 23);
            this.msktxtboxZipCode.TabIndex = 37;
            this.msktxtboxZipCode.Leave += new System.EventHandler(this.msktxtboxZipCode_Leave);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(26, 90);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(105, 17);
            label1.TabIndex = 36;
            label1.Text = "Street address:";
            // 
            // txtbxAddress2
            // 
            this.txtbxAddress2.Location = new System.Drawing.Point(137, 87);
            this.txtbxAddress2.MaxLength = 30;
            this.txtbxAddress2.Name = "txtbxAddress2";
            this.txtbxAddress2.Size = new System.Drawing.Size(205, 23);
            this.txtbxAddress2.TabIndex = 35;
            // 
            // txtbxAddress1
            // 
            this.txtbxAddress1.Location = new System.Drawing.Point(137, 58);
            this.txtbxAddress1.MaxLength = 30;
            this.txtbxAddress1.Name = "txtbxAddress1";
            this.txtbxAddress1.Size = new System.Drawing.Size(300, 23);
            this.txtbxAddress1.TabIndex = 16;
            // 
            // lblAddress
            // 
            this.lblAddress.AutoSize = true;
            this.lblAddress.Location = new System.Drawing.Point(17, 61);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(114, 17);
            this.lblAddress.TabIndex = 17;
            this.lblAddress.Text = "Care-of address:";
            // 
            // txtbxLandlordName
            // 
            this.txtbxLandlordName.Location = new System.Drawing.Point(72, 29);
            this.txtbxLandlordName.MaxLength = 35;
            this.txtbxLandlordName.Name = "txtbxLandlordName";
            this.txtbxLandlordName.Size = new System.Drawing.Size(365, 23);
            this.txtbxLandlordName.TabIndex = 9;
            // 
            // lblLandLordName
            // 
            this.lblLandLordName.AutoSize = true;
            this.lblLandLordName.Location = new System.Drawing.Point(18, 32);
            this.lblLandLordName.Name = "lblLandLordName";
            this.lblLandLordName.Size = new System.Drawing.Size(49, 17);
            this.lblLandLordName.TabIndex = 13;
            this.lblLandLordName.Text = "Name:";
            // 
            // txtDCRealTax
            // 
            this.txtDCRealTax.Location = new System.Drawing.Point(370, 551);
            this.txtDCRealTax.MaxLength = 10;
            this.txtDCRealTax.Name = "txtDCRealTax";
            this.txtDCRealTax.Size = new System.Drawing.Size(109, 23);
            this.txtDCRealTax.TabIndex = 40;
            this.txtDCRealTax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtRentSupplements
            // 
            this.txtRentSupplements.Location = new System.Drawing.Point(370, 291);
            this.txtRentSupplements.MaxLength = 10;
            this.txtRentSupplements.Name = "txtRentSupplements";
            this.txtRentSupplements.Size = new System.Drawing.Size(109, 23);
            this.txtRentSupplements.TabIndex = 39;
            this.txtRentSupplements.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtRentPaid
            // 
            this.txtRentPaid.Location = new System.Drawing.Point(370, 242);
            this.txtRentPaid.MaxLength = 10;
            this.txtRentPaid.Name = "txtRentPaid";
            this.txtRentPaid.Size = new System.Drawing.Size(109, 23);
            this.txtRentPaid.TabIndex = 38;
            this.txtRentPaid.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtbxLotNo
            // 
            this.txtbxLotNo.Location = new System.Drawing.Point(441, 610);
            this.txtbxLotNo.MaxLength = 4;
            this.txtbxLotNo.Name = "txtbxLotNo";
            this.txtbxLotNo.Size = new System.Drawing.Size(48, 23);
            this.txtbxLotNo.TabIndex = 19;
            // 
            // lblLotNo
            // 
            this.lblLotNo.AutoSize = true;
            this.lblLotNo.Location = new System.Drawing.Point(349, 613);
            this.lblLotNo.Name = "lblLotNo";
            this.lblLotNo.Size = new System.Drawing.Size(86, 17);
            this.lblLotNo.TabIndex = 32;
            this.lblLotNo.Text = "Lot Number:";
            // 
            // txtbxSuffixNo
            // 
            this.txtbxSuffixNo.Location = new System.Drawing.Point(294, 610);
            this.txtbxSuffixNo.MaxLength = 4;
            this.txtbxSuffixNo.Name = "txtbxSuffixNo";
            this.txtbxSuffixNo.Size = new System.Drawing.Size(48, 23);
            this.txtbxSuffixNo.TabIndex = 18;
            // 
            // lblSuffixNum
            // 
            this.lblSuffixNum.AutoSize = true;
            this.lblSuffixNum.Location = new System.Drawing.Point(188, 613);
            this.lblSuffixNum.Name = "lblSuffixNum";
            this.lblSuffixNum.Size = new System.Drawing.Size(100, 17);
            this.lblSuffixNum.TabIndex = 30;
            this.lblSuffixNum.Text = "Suffix Number:";
            // 
            // txtbxSquareNum
            // 
            this.txtbxSquareNum.Location = new System.Drawing.Point(131, 610);
            this.txtbxSquareNum.MaxLength = 4;
            this.txtbxSquareNum.Name = "txtbxSquareNum";
            this.txtbxSquareNum.Size = new System.Drawing.Size(48, 23);
            this.txtbxSquareNum.TabIndex = 17;
            // 
            // lblSquareNum
            // 
            this.lblSquareNum.AutoSize = true;
            this.lblSquareNum.Location = new System.Drawing.Point(12, 613);
            this.lblSquareNum.Name = "lblSquareNum";
            this.lblSquareNum.Size = new System.Drawing.Size(112, 17);
            this.lblSquareNum.TabIndex = 28;
            this.lblSquareNum.Text = "Square Number:";
            // 
            // lblPRTaxBillInfo
            // 
            this.lblPRTaxBillInfo.AutoSize = true;
            this.lblPRTaxBillInfo.Location = new System.Drawing.Point(12, 588);
            this.lblPRTaxBillInfo.Name = "lblPRTaxBillInfo";
            this.lblPRTaxBillInfo.Size = new System.Drawing.Size(408, 17);
            this.lblPRTaxBillInfo.TabIndex = 27;
            this.lblPRTaxBillInfo.Text = "Enter information from your real property tax bill or assessment:";
            // 
            // lblRealPropertyTax
            // 
            this.lblRealPropertyTax.Location = new System.Drawing.Point(14, 536);
            this.lblRealPropertyTax.Name = "lblRealPropertyTax";
            this.lblRealPropertyTax.Size = new System.Drawing.Size(316, 38);
            this.lblRealPropertyTax.TabIndex = 25;
            this.lblRealPropertyTax.Text = "DC real property tax paid by you on this property during the tax year:";
            // 
            // lblRentSupplementsReceived
            // 
            this.lblRentSupplementsReceived.Location = new System.Drawing.Point(14, 279);
            this.lblRentSupplementsReceived.Name = "lblRentSupplementsReceived";
            this.lblRentSupplementsReceived.Size = new System.Drawing.Size(316, 35);
            this.lblRentSupplementsReceived.TabIndex = 11;
            this.lblRentSupplementsReceived.Text = "Rent supplements received during the tax year by you or by your landlord on your " +
    "behalf:";
            // 
            // rbRoomingHouse
            // 
            this.rbRoomingHouse.AutoSize = true;
            this.rbRoomingHouse.Location = new System.Drawing.Point(203, 43);
            this.rbRoomingHouse.Name = "rbRoomingHouse";
            this.rbRoomingHouse.Size = new System.Drawing.Size(127, 21);
            this.rbRoomingHouse.TabIndex = 2;
            this.rbRoomingHouse.TabStop = true;
            this.rbRoomingHouse.Text = "Rooming House";
            this.rbRoomingHouse.UseVisualStyleBackColor = true;
            // 
            // rbApartment
            // 
            this.rbApartment.AutoSize = true;
            this.rbApartment.Location = new System.Drawing.Point(106, 43);
            this.rbApartment.Name = "rbApartment";
            this.rbApartment.Size = new System.Drawing.Size(91, 21);
            this.rbApartment.TabIndex = 1;
            this.rbApartment.TabStop = true;
            this.rbApartment.Text = "Apartment";
            this.rbApartment.UseVisualStyleBackColor = true;
            // 
            // lblRentPaid
            // 
            this.lblRentPaid.AutoSize = true;
            this.lblRentPaid.Location = new System.Drawing.Point(14, 245);
            this.lblRentPaid.Name = "lblRentPaid";
            this.lblRentPaid.Size = new System.Drawing.Size(296, 17);
            this.lblRentPaid.TabIndex = 9;
            this.lblRentPaid.Text = "Rent paid on the property during the tax year:";
            // 
            // rbHouse
            // 
            this.rbHouse.AutoSize = true;
            this.rbHouse.Location = new System.Drawing.Point(33, 43);
            this.rbHouse.Name = "rbHouse";
            this.rbHouse.Size = new System.Drawing.Size(67, 21);
            this.rbHouse.TabIndex = 0;
            this.rbHouse.TabStop = true;
            this.rbHouse.Text = "House";
            this.rbHouse.UseVisualStyleBackColor = true;
            // 
            // lblSubsidizedHousing
            // 
            this.lblSubsidizedHousing.Location = new System.Drawing.Point(14, 188);
            this.lblSubsidizedHousing.Name = "lblSubsidizedHousing";
            this.lblSubsidizedHousing.Size = new System.Drawing.Size(316, 35);
            this.lblSubsidizedHousing.TabIndex = 7;
            this.lblSubsidizedHousing.Text = "Did you live in a public or subsidized housing project during the tax year?";
            // 
            // lblTypeOfProperty
            // 
            this.lblTypeOfProperty.AutoSize = true;
            this.lblTypeOfProperty.Location = new System.Drawing.Point(14, 23);
            this.lblTypeOfProperty.Name = "lblTypeOfProperty";
            this.lblTypeOfProperty.Size = new System.Drawing.Size(323, 17);
            this.lblTypeOfProperty.TabIndex = 0;
            this.lblTypeOfProperty.Text = "Type of property for which you are claiming credit:";
            // 
            // lblRentForEntireYear
            // 
            this.lblRentForEntireYear.Location = new System.Drawing.Point(14, 81);
            this.lblRentForEntireYear.Name = "lblRentForEntireYear";
            this.lblRentForEntireYear.Size = new System.Drawing.Size(316, 38);
            this.lblRentForEntireYear.TabIndex = 3;
            this.lblRentForEntireYear.Text = "Did you rent or own your home in DC for the entire tax year?";
            // 
            // panel3
            // 
            panel3.Controls.Add(this.rbSubsidizedNo);
            panel3.Controls.Add(this.rbSubsidizedYes);
            panel3.Location = new System.Drawing.Point(365, 194);
            panel3.Name = "panel3";
            panel3.Size = new System.Drawing.Size(114, 29);
            panel3.TabIndex = 5;
            // 
            // rbSubsidizedNo
            // 
            this.rbSubsidizedNo.AutoSize = true;
            this.rbSubsidizedNo.Location = new System.Drawing.Point(61, 4);
            this.rbSubsidizedNo.Name = "rbSubsidizedNo";
            this.rbSubsidizedNo.Size = new System.Drawing.Size(44, 21);
            this.rbSubsidizedNo.TabIndex = 1;
            this.rbSubsidizedNo.TabStop = true;
            this.rbSubsidizedNo.Text = "No";
            this.rbSubsidizedNo.UseVisualStyleBackColor = true;
            // 
            // rbSubsidizedYes
            // 
            this.rbSubsidizedYes.AutoSize = true;
            this.rbSubsidizedYes.Location = new System.Drawing.Point(5, 4);
            this.rbSubsidizedYes.Name = "rbSubsidizedYes";
            this.rbSubsidizedYes.Size = new System.Drawing.Size(50, 21);
            this.rbSubsidizedYes.TabIndex = 0;
            this.rbSubsidizedYes.TabStop = true;
            this.rbSubsidizedYes.Text = "Yes";
            this.rbSubsidizedYes.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            panel2.Controls.Add(this.rbRentSupplementsNo);
            panel2.Controls.Add(this.rbRentSupplementsYes);
            panel2.Location = new System.Drawing.Point(365, 134);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(114, 38);
            panel2.TabIndex = 4;
            // 
            // rbRentSupplementsNo
            // 
            this.rbRentSupplementsNo.AutoSize = true;
            this.rbRentSupplementsNo.Location = new System.Drawing.Point(61, 7);
            this.rbRentSupplementsNo.Name = "rbRentSupplementsNo";
            this.rbRentSupplementsNo.Size = new System.Drawing.Size(44, 21);
            this.rbRentSupplementsNo.TabIndex = 1;
            this.rbRentSupplementsNo.TabStop = true;
            this.rbRentSupplementsNo.Text = "No";
            this.rbRentSupplementsNo.UseVisualStyleBackColor = true;
            // 
            // rbRentSupplementsYes
            // 
            this.rbRentSupplementsYes.AutoSize = true;
            this.rbRentSupplementsYes.Location = new System.Drawing.Point(5, 7);
            this.rbRentSupplementsYes.Name = "rbRentSupplementsYes";
            this.rbRentSupplementsYes.Size = new System.Drawing.Size(50, 21);
            this.rbRentSupplementsYes.TabIndex = 0;
            this.rbRentSupplementsYes.TabStop = true;
            this.rbRentSupplementsYes.Text = "Yes";
            this.rbRentSupplementsYes.UseVisualStyleBackColor = true;
            // 
            // lblRentSupplements
            // 
            this.lblRentSupplements.Location = new System.Drawing.Point(14, 132);
            this.lblRentSupplements.Name = "lblRentSupplements";
            this.lblRentSupplements.Size = new System.Drawing.Size(316, 40);
            this.lblRentSupplements.TabIndex = 5;
            this.lblRentSupplements.Text = "Did you, or your landlord on your behalf, receive rent supplements during the tax" +
    " year?";
            // 
            // panel1
            // 
            panel1.Controls.Add(this.rbRentOrOwnEntireYearNo);
            panel1.Controls.Add(this.rbRentOwnEntireYearYes);
            panel1.Location = new System.Drawing.Point(365, 84);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(114, 35);
            panel1.TabIndex = 3;
            // 
            // rbRentOrOwnEntireYearNo
            // 
            this.rbRentOrOwnEntireYearNo.AutoSize = true;
            this.rbRentOrOwnEntireYearNo.Location = new System.Drawing.Point(66, 7);
            this.rbRentOrOwnEntireYearNo.Name = "rbRentOrOwnEntireYearNo";
            this.rbRentOrOwnEntireYearNo.Size = new System.Drawing.Size(44, 21);
            this.rbRentOrOwnEntireYearNo.TabIndex = 1;
            this.rbRentOrOwnEntireYearNo.TabStop = true;
            this.rbRentOrOwnEntireYearNo.Text = "No";
            this.rbRentOrOwnEntireYearNo.UseVisualStyleBackColor = true;
            // 
            // rbRentOwnEntireYearYes
            // 
            this.rbRentOwnEntireYearYes.AutoSize = true;
            this.rbRentOwnEntireYearYes.Location = new System.Drawing.Point(10, 7);
            this.rbRentOwnEntireYearYes.Name = "rbRentOwnEntireYearYes";
            this.rbRentOwnEntireYearYes.Size = new System.Drawing.Size(50, 21);
            this.rbRentOwnEntireYearYes.TabIndex = 0;
            this.rbRentOwnEntireYearYes.TabStop = true;
            this.rbRentOwnEntireYearYes.Text = "Yes";
            this.rbRentOwnEntireYearYes.UseVisualStyleBackColor = true;
            // 
            // DC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = SCREEN_KEY;
            this.Size = new System.Drawing.Size(577, 523);
            this.Title = "District Of Columbia State Interview:";
            this.dataPanel.ResumeLayout(false);
            this.dataPanel.PerformLayout();
            this.panelContents.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            panel4.ResumeLayout(false);
            panel4.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

    }
}
