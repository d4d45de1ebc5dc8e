/*
 * Collects which kinds of income a taxpayer had, using a set of yes/no checkboxes and a list of
 * income rows. Each row has an amount box and, depending on the income type, boxes for tax
 * withheld and the payer's tax ID. The Data setter loads a TypesOfIncome bean into the checkboxes
 * and the income dictionary, and setIncome then builds one IncomeControls entry per income before
 * addIncomeControls lays out the rows. Typed values stay in the text boxes until setValues copies
 * them back, so the Data getter, adding and removing each call it before the rows are rebuilt.
 * Both dictionaries must stay keyed 0 to n-1 with matching keys, and initIncome restores that
 * after a removal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using FenteDor.LorviLin.Interview.Logic;
using System.Linq;

namespace FenteDor.LorviLin.Interview.UI.Screens
{
    public class TypesOfIncomeScreen : TitleInterviewPanel
    {

            #region Static Fields

            public const string SCREEN_KEY = "TYPES_OF_INCOME_SCREEN";

            #endregion

            #region Constants

            /// <summary>
            /// Prefix for the delete icon's accessible description and tooltip; the row's label
            /// text is appended to it in pictureBox_enter.
            /// </summary>
            private const string RemoveIncomeText = "Click to remove the selected income: ";
            /// <summary>
            /// Vertical space a row takes; addIncomeControls adds it after placing each row.
            /// </summary>
            private const int CONTROLS_HEIGHT = 23;
            /// <summary>
            /// Gap added before each row, so rows are CONTROLS_HEIGHT + HEIGHT = 31 pixels apart.
            /// </summary>
            private const int HEIGHT = 8;
            private const int WIDTH = 4;
            private const int PICTURE_BOX_WIDTH = 20;
            private const int PICTURE_BOX_HEIGHT = 20;
            private const int LABEL_WIDTH = 155;
            private const int TEXT_BOX_WIDTH = 80;
            /// <summary>
            /// Left margin of the delete icon and the horizontal gap between the controls of a row.
            /// </summary>
            private const int SPACE = 4;
            #endregion

            #region Fields

            /// <summary>
            /// Holds the bean last assigned through Data or last built by its getter.
            /// </summary>
            private TypesOfIncome data;
            /// <summary>
            /// Incomes keyed 0 to n-1 with no gaps, because setIncome, setValues and getNoTypes
            /// index it with a plain counter.
            /// </summary>
            private Dictionary<int,Income> income;
            /// <summary>
            /// Row controls keyed exactly like income, so incomeControls[c] always belongs to
            /// income[c].
            /// </summary>
            private Dictionary<int, IncomeControls> incomeControls;
            #endregion
            

            #region Constructors

            /// <summary>
            /// Income is still null when initIncome runs here, so it returns at once; rows appear
            /// only after Data is set.
            /// </summary>
            public TypesOfIncomeScreen()
            {
                InitializeComponent();
                this.initIncome();
            }

            #endregion

            #region Methods

            /// <summary>
            /// Renumbers the surviving incomes in the order the dictionary enumerates its values
            /// and rebuilds the rows. For example, keys 0, 1 and 2 with 1 removed become keys 0 and
            /// 1.
            /// </summary>
            private void initIncome() {

                if (income == null) return;

                int idx = 0;
                // The key selector ignores the item and takes the next counter value, which closes
                // the gap left by Remove.
                income = income.Values.ToDictionary<Income, int>(incomeItem => idx++); 
                this.setIncome();
            }

            /// <summary>
            /// Copies the text of every row back into its Income, and must run before any rebuild,
            /// because setIncome refills the boxes from income.
            /// </summary>
            private void setValues()
            {
                for (int c = 0; c < incomeControls.Count; c++)
                {
                    // Rows whose type has no tax box keep whatever Tax their Income already holds.
                    if (this.incomeControls[c].TxtTax != null)
                    {
                        try
                        {
                            // Text that is empty or not a number is stored as zero.
                            income[c].Tax = Decimal.Parse(incomeControls[c].TxtTax.Text);
                        }
                        catch
                        {
                            income[c].Tax = Decimal.Zero;
                        }
                    }
                    try
                    {
                        this.income[c].Amount = Decimal.Parse(incomeControls[c].TxtAmount.Text);
                    }
                    catch
                    {
                        income[c].Amount = Decimal.Zero;
                    }
                    try
                    {
                        // For rows built without a tax ID box, TxtTaxId is null, so this throws
                        // and the catch stores the mask-shaped placeholder instead.
                        income[c].TaxId = incomeControls[c].TxtTaxId.Text;
                    }
                    catch
                    {
                        income[c].TaxId = "00-0000000";
                    }
                }
            }

            /// <summary>
            /// Runs when the mouse enters a delete icon. It labels the icon for accessibility with
            /// its row's description and attaches a tooltip naming that income.
            /// </summary>
            void pictureBox_enter(object source, EventArgs e)
            {
                PictureBox pb = (PictureBox)source;
            // Acts only on icons that are currently laid out in the row panel.
            if (this.pnlIncomeControls.Controls.Contains(pb))
            {
                int c = 0;
                try
                {
                    // The Tag holds the row key set by addIncomeControls; if it cannot be read as
                    // a number, the handler does nothing.
                    c = Int32.Parse(pb.Tag.ToString());
                }
                catch
                {
                    return;
                }
                pb.Focus();
                pb.Text = incomeControls[c].PbDeleteIncomeAccessibleName;
                pb.AccessibleName = pb.Text;
                string desc = RemoveIncomeText + pb.Text;
                pb.AccessibleDescription = desc;
                ToolTip t = new ToolTip();
                t.SetToolTip(pb, desc);
            }
            }

            /// <summary>
            /// Runs when the mouse rests on a delete icon. Parsing the Tag only checks that the
            /// icon carries a numeric row key before a tooltip is shown.
            /// </summary>
            void pictureBox_hover(object source, EventArgs e)
            {
                PictureBox pb = (PictureBox)source;
            if (this.pnlIncomeControls.Controls.Contains(pb))
            {
                try
                {
                    Int32.Parse(pb.Tag.ToString());
                }
                catch
                {
                    return;
                }
                ToolTip t = new ToolTip();

                t.Show(t.GetToolTip(pb), pb);
            }
            }

            /// <summary>
            /// Deletes the income whose icon was clicked, rebuilds the rows and reloads the type
            /// list so the limits from getNoTypes reflect the remaining incomes.
            /// </summary>
            void pictureBox_click(object source, EventArgs e)
            {
                PictureBox pb = (PictureBox)source;

                if (this.pnlIncomeControls.Controls.Contains(pb))
                {
                    int c = 0;
                    try
                    {
                        c = Int32.Parse(pb.Tag.ToString());
                    }
                    catch
                    {
                        return;
                    }
                // Saves typed values first, because the rebuild below recreates every text box
                // from income.
                this.setValues();
                this.incomeControls.Remove(c);

                    // When a data document is loaded, the removed income's form number is added to
                    // a pipe-separated list, for example "12|" followed by "15|".
                    if (InterviewVariables.dataDocument != null && this.income[c].formNum != null)
                        InterviewVariables.formsToRemove = InterviewVariables.formsToRemove + this.income[c].formNum + "|";
                this.income.Remove(c);
                // initIncome closes the key gap and rebuilds both the controls and the layout
                // through setIncome.
                this.initIncome();
                this.addIncomeControls();
                // Remembers the current selection so it can be restored after the data source is
                // replaced.
                DataRowView dr = (DataRowView)this.ddlIncomeTypes.SelectedItem;
                IncomeType incomeTypes = new IncomeType();
                this.ddlIncomeTypes.DataSource = incomeTypes.loadIncomeTypesWithout(getNoTypes());
                this.ddlIncomeTypes.DisplayMember = "Description";
                    try
                    {
                        // The first column of the row that was selected is used as the new index;
                        // if it cannot be read or is out of range, the first entry is selected.
                        this.ddlIncomeTypes.SelectedIndex = Int32.Parse(dr.Row.ItemArray[0].ToString());
                    }
                    catch
                    {
                        this.ddlIncomeTypes.SelectedIndex = 0;
                    }
                }
            }

            /// <summary>
            /// Places each row's controls in the row panel and resizes the panel to fit. The widths
            /// give x = 4 for the icon, 28 for the label, 187 for the amount, 271 for the tax and
            /// 355 for the tax ID.
            /// </summary>
            private void addIncomeControls()
            {
                this.pnlIncomeControls.Controls.Clear();
                int xPos = SPACE;
                int yPos = 0;

                // Walks keys 0 to Count-1, and the ContainsKey check skips any key that is
                // missing.
                for (int c = 0; c < incomeControls.Count; c++)
                {
                if (this.incomeControls.ContainsKey(c))
                {
                    yPos = yPos + HEIGHT;

                    PictureBox pb = this.incomeControls[c].PbDelete;
                    pb.AccessibleName = this.incomeControls[c].PbDeleteIncomeAccessibleName;
                    // Handlers are attached each time the rows are laid out; setIncome creates new
                    // picture boxes whenever the rows are rebuilt.
                    pb.MouseEnter += pictureBox_enter;
                    pb.MouseHover += pictureBox_hover;
                    pb.TabStop = true;
                    pb.Left = xPos;
                    pb.Top = yPos;
                    // The row key is stored as an int and read back with ToString and Int32.Parse
                    // in the icon handlers.
                    pb.Tag = c;
                    pb.Click += pictureBox_click;

                    Label lbl = this.incomeControls[c].LblDescriptionType;
                    lbl.Left = pb.Left + pb.Width + SPACE;
                    lbl.Top = yPos;

                    TextBox tBoxAmount = this.incomeControls[c].TxtAmount;
                    tBoxAmount.Left = lbl.Left + lbl.Width + SPACE;
                    tBoxAmount.Top = yPos;
                    tBoxAmount.AccessibleDescription = "Income Amount";
                    TextBox tBoxTax = this.incomeControls[c].TxtTax;
                    if (tBoxTax != null)
                    {
                        tBoxTax.Left = tBoxAmount.Left + tBoxAmount.Width + SPACE;
                        tBoxTax.Top = yPos;
                        tBoxTax.AccessibleDescription = "Income Tax Amount";
                    }
                    pnlIncomeControls.Controls.Add(pb);
                    pnlIncomeControls.Controls.Add(lbl);
                    pnlIncomeControls.Controls.Add(tBoxAmount);
                    if (tBoxTax != null)
                    {
                        pnlIncomeControls.Controls.Add(tBoxTax);
                    }
                    MaskedTextBox tBoxTaxId = this.incomeControls[c].TxtTaxId;
                    // A tax ID box is placed only when the row also has a tax box, so a Business
                    // row never shows its tax ID box.
                    if (tBoxTax != null && tBoxTaxId != null)
                    {
                        tBoxTaxId.Mask = "00-0000000";
                        if (tBoxTax != null)
                            tBoxTaxId.Left = tBoxTax.Left + tBoxTax.Width + SPACE;
                        else
                            tBoxTaxId.Left = tBoxAmount.Left + tBoxAmount.Width * 2 + SPACE * 2;

                        tBoxTaxId.Top = yPos;
                        tBoxTaxId.AccessibleDescription = "Tax ID Number";
                        pnlIncomeControls.Controls.Add(tBoxTaxId);
                    }
                    yPos = yPos + CONTROLS_HEIGHT;
                }
                }
                // With two rows, yPos goes 8, 31, 39, 62, which makes the panel 62 pixels tall.
                this.pnlIncomeControls.Height = yPos;

                // Moves the add-income bar directly under the rows so it follows the list as it
                // grows or shrinks.
                this.panel2.Top = this.pnlIncomeControls.Top + this.pnlIncomeControls.Height;  
            }

            /// <summary>
            /// Discards the old row controls and creates a new set for each income at keys 0 to
            /// Count-1, then lays them out. Income must be non-null here because its Count is read.
            /// </summary>
            private void setIncome()
            {
                if (this.incomeControls == null)
                {
                    this.incomeControls = new Dictionary<int, IncomeControls>();
                }
                this.incomeControls.Clear();
                for (int c = 0; c < income.Count; c++)
                {
                    Label lbl = new Label()
                    {
                        Width = LABEL_WIDTH
                    };

                    TextBox tBoxTax = new TextBox();
                    tBoxTax.KeyPress += new KeyPressEventHandler(this.txtTax_KeyPress);
                    tBoxTax.Validating += new CancelEventHandler(this.txtTax_Validating);
                    tBoxTax.TextAlign = HorizontalAlignment.Right;
                    tBoxTax.Width = TEXT_BOX_WIDTH;
                    tBoxTax.MaxLength = 10;
                    tBoxTax.Enter += new EventHandler(this.txtTax_Enter);

                    MaskedTextBox mTBoxTaxID = new MaskedTextBox();
                    mTBoxTaxID.KeyPress += new KeyPressEventHandler(this.txtTaxId_KeyPress);
                    mTBoxTaxID.Validating += new CancelEventHandler(this.txtTaxId_Validating);
                    mTBoxTaxID.TextAlign = HorizontalAlignment.Left;
                    mTBoxTaxID.Width = TEXT_BOX_WIDTH;
                    mTBoxTaxID.MaxLength = 11;
                    mTBoxTaxID.Enter += new EventHandler(this.txtTaxId_Enter);
                    mTBoxTaxID.Text = income[c].TaxId;
                    // Each type chooses its label text and drops the boxes it does not use.
                    // Business has no tax box; Interest, Dividends and Social Security have no tax
                    // ID; Other has neither. A type not listed keeps both boxes and gets an empty
                    // label.
                    switch (income[c].Type)
                    {
                        case (int)IncomeType.Types.W2:
                            lbl.Text = "W2";
                            break;
                        case (int)IncomeType.Types.NinteenNinetyEightR:
                            lbl.Text = "1099R";
                            break;
                        case (int)IncomeType.Types.Business:
                            lbl.Text = "BUSINESS/1099-MISC";
                            tBoxTax = null;
                            break;
                        case (int)IncomeType.Types.BusinessPenalty:
                            lbl.Text = "1099R/PENALTY";
                            break;
                        case (int)IncomeType.Types.W2G:
                            lbl.Text = "W2G";
                            break;
                        case (int)IncomeType.Types.Interest:
                            lbl.Text = "INTEREST";
                            mTBoxTaxID = null;
                            break;
                        case (int)IncomeType.Types.Dividends:
                            lbl.Text = "DIVIDENDS";
                            mTBoxTaxID = null;
                            break;
                        case (int)IncomeType.Types.Unemployment:
                            lbl.Text = "UNEMPLOYMENT";
                            break;
                        case (int)IncomeType.Types.other:
                            lbl.Text = "OTHER";
                            tBoxTax = null;
                            mTBoxTaxID = null;
                            break;
                        case (int)IncomeType.Types.SS1099:
                            lbl.Text = "SOCIAL SECURITY";
                            mTBoxTaxID = null;
                            break;
                    }
                    PictureBox pb = new PictureBox()
                    {
                        Width = PICTURE_BOX_WIDTH,
                        Height = PICTURE_BOX_HEIGHT,
                        Image = global::FenteDor.LorviLin.Interview.UI.Screens.Screens_msg.DELETE_IMAGE,
                    };

                    TextBox tBoxAmount = new TextBox();
                    tBoxAmount.KeyPress += new KeyPressEventHandler(this.txtAmount_KeyPress);
                    tBoxAmount.Validating += new CancelEventHandler(this.txtAmount_Validating);
                    tBoxAmount.TextAlign = HorizontalAlignment.Right;
                    tBoxAmount.Width = TEXT_BOX_WIDTH;
                    tBoxAmount.Text = income[c].Amount.ToString();
                    // The amount box reuses the tax box's Enter handler, which selects all of its
                    // text on focus.
                    tBoxAmount.Enter += new EventHandler(this.txtTax_Enter);
                    tBoxAmount.MaxLength = 10;            

                    // The tax text is filled only after the switch, since the switch may have
                    // dropped the tax box.
                    if (tBoxTax != null)
                        tBoxTax.Text = income[c].Tax.ToString();

                    IncomeControls ic = new IncomeControls()
                    {
                        PbDelete = pb,
                        LblDescriptionType = lbl,
                        TxtAmount = tBoxAmount,
                        TxtTax = tBoxTax,
                        TxtTaxId = mTBoxTaxID,
                        PbDeleteIncomeAccessibleName = lbl.Text
                    };
                    this.incomeControls.Add(c, ic);
            }                
                // The incomeControls are created, now lets add them to the panel
                this.addIncomeControls();
            }

            /// <summary>
            /// Shared Enter handler for the amount and tax boxes.
            /// </summary>
            private void txtTax_Enter(object sender, EventArgs e)
            {
                this.selectAllTextOnFocus(sender);
            }

            private void txtAmount_Validating(object sender, CancelEventArgs e)
            {
                this.validateNumber((TextBox)sender);
            }
            private void txtTax_Validating(object sender, CancelEventArgs e)
            {
                this.validateNumber((TextBox)sender);
            }

            /// <summary>
            /// Discards any typed character that is not in Constants.VALID_NUMBER; setting Handled
            /// stops it from reaching the box.
            /// </summary>
            private void txtAmount_KeyPress(object sender, KeyPressEventArgs e)
            {
                string key = e.KeyChar.ToString();
                if(!Constants.VALID_NUMBER.Contains(key))
                {
                    e.Handled = true;
                }
            }
            private void txtTax_KeyPress(object sender, KeyPressEventArgs e)
            {
                string key = e.KeyChar.ToString();
                if (!Constants.VALID_NUMBER.Contains(key))
                {
                    e.Handled = true;
                }
            }
            /// <summary>
            /// Same filtering as the amount box, but against Constants.VALID_TIN.
            /// </summary>
            private void txtTaxId_KeyPress(object sender, KeyPressEventArgs e)
            {
                string key = e.KeyChar.ToString();
                if (!Constants.VALID_TIN.Contains(key))
                {
                    e.Handled = true;
                }
            }

            private void txtTaxId_Validating(object sender, CancelEventArgs e)
            {
                this.validateSSN((MaskedTextBox)sender);
            }

            private void txtTaxId_Enter(object sender, EventArgs e)
            {
                this.selectAllTextOnFocus(sender);
            }

            #region Properties

            /// <summary>
            /// The getter builds a new bean from the checkboxes, flushes the row text into income,
            /// and hands over the same income dictionary object, not a copy. The setter fills the
            /// checkboxes from the bean, takes over its income dictionary and rebuilds the rows, so
            /// that dictionary must be keyed 0 to n-1.
            /// </summary>
            public override XMLBean Data
            {
                get
                {
                    data = new TypesOfIncome(MainForm.DataDir)
                    {
                        Tip = this.cbTip.Checked,
                        RentalOrRoyalty = this.cbRentalOrRoyalty.Checked,
                        Schedules = this.cbSchedules.Checked,
                        FarmIncomOperation = this.cbFarmIncomeOperation.Checked,
                        FarmIncomeRental = this.cbFarmIncomeRental.Checked,
                        Alimony = this.cbAlimony.Checked,
                        Scholarships = this.cbScholarships.Checked,
                        StateLocalTaxRefund = this.cbRefundStateLocalIncomeTaxes.Checked,
                        DisabilityIncome = this.cbDisabilityIncome.Checked,
                        
                    };
                    this.setValues();
                    data.Income = this.income;
                    return data;
                }
                set
                {
                    this.data = (TypesOfIncome)value;                    
                    this.cbTip.Checked = data.Tip;
                    this.cbRentalOrRoyalty.Checked = data.RentalOrRoyalty;
                    this.cbSchedules.Checked = data.Schedules;
                    this.cbFarmIncomeOperation.Checked = data.FarmIncomOperation;
                    this.cbFarmIncomeRental.Checked = data.FarmIncomeRental;
                    this.cbAlimony.Checked = data.Alimony;
                    this.cbScholarships.Checked = data.Scholarships;
                    this.cbRefundStateLocalIncomeTaxes.Checked = data.StateLocalTaxRefund;
                    this.cbDisabilityIncome.Checked = data.DisabilityIncome;
                    this.income = data.Income;
                    this.setIncome();
                }
            }

            #endregion

            #region Event-handling methods

            /// <summary>
            /// Returns a pair of type codes for loadIncomeTypesWithout. The first Interest or
            /// Dividends income found goes into slot 0, and the next one of either type fills slot
            /// 1 and ends the scan. For example, Interest, W2 and Dividends give {Interest,
            /// Dividends}, a single Dividends gives {Dividends, 0}, and no such income gives {0,
            /// 0}.
            /// </summary>
            private int[] getNoTypes()
            {
                int[] types = { 0, 0 };
                for (int i = 0; i < income.Count; i++ )
                {
                    switch (this.income[i].Type)
                    {
                        case (int)IncomeType.Types.Interest:
                            if (types[0] == 0)
                            {
                                types[0] = (int)IncomeType.Types.Interest;
                            }
                            else
                            {
                                types[1] = (int)IncomeType.Types.Interest;
                                return types;
                            }
                            break;
                        case (int)IncomeType.Types.Dividends:
                            if (types[0] == 0)
                            {
                                types[0] = (int)IncomeType.Types.Dividends;
                            }
                            else
                            {
                                types[1] = (int)IncomeType.Types.Dividends;
                                return types;
                            }
                            break;
                    }
                }
                return types;
            }

            /// <summary>
            /// Adds an income of the selected type as a new row. The first list entry is never
            /// added, and if the selected row's first column is not a number, nothing changes.
            /// </summary>
            private void btnAdd_Click(object sender, EventArgs e)
            {
                if (this.ddlIncomeTypes.SelectedIndex != 0 && this.ddlIncomeTypes.SelectedItem != null)
                {
                    // Count is the next free key, because keys run 0 to n-1.
                    int c = this.income.Count;
                    Income i = new Income();
                    DataRowView dr = (DataRowView)this.ddlIncomeTypes.SelectedItem;
                    try
                    {
                        i.Type = Int32.Parse(dr.Row.ItemArray[0].ToString());
                    }
                    catch
                    {
                        return;
                    }
                    // Saves typed values before setIncome rebuilds every box from income.
                    this.setValues();
                    this.income.Add(c, i);
                    this.setIncome();
                    IncomeType incomeTypes = new IncomeType();
                    this.ddlIncomeTypes.DataSource = incomeTypes.loadIncomeTypesWithout(getNoTypes());
                    this.ddlIncomeTypes.DisplayMember = "Description";

                    // Selects the index equal to the added type code when the reloaded list is
                    // long enough; otherwise it selects the last item. For example, type 3 with
                    // five items selects index 3, and with two items selects index 1.
                    if (this.ddlIncomeTypes.Items.Count > i.Type)
                        this.ddlIncomeTypes.SelectedIndex = i.Type;
                    else
                        this.ddlIncomeTypes.SelectedIndex = this.ddlIncomeTypes.Items.Count - 1;
                }
            }
            #endregion

            /// <summary>
            /// Reads the client's filing status from the filing status screen each time this screen
            /// is shown.
            /// </summary>
            public override void onActivate()
            {
                int filingStatus = ((FilingStatus)this.MainForm.FilingStatusScreen.Data).ClientFilingStatus;
                this.loadScreen(filingStatus);
            }

            /// <summary>
            /// Binds the full, unfiltered type list and sets the title. In the title format, {0} is
            /// " or spouse" for MFS or empty otherwise, and {1} is the four-digit year from
            /// settings.
            /// </summary>
            private void loadScreen(int filingStatus)
            {
                IncomeType incomeTypes = new IncomeType();
                this.ddlIncomeTypes.DataSource = incomeTypes.loadIncomeTypes();
                this.ddlIncomeTypes.DisplayMember = "Description";
                

                StringBuilder sb = new StringBuilder();

                sb.AppendLine("Now let's look at types of income to determine which forms you'll have to");
                sb.AppendLine("complete. Later, we'll help you report specific amounts on the appropriate");
                sb.AppendLine("tax forms. Did the taxpayer{0} receive any of the following during the");
                sb.AppendLine("12 months that ended December 31, {1}?  Mark all that apply.");

                //If filing status is MFS, then display +"or spouse"

                if (filingStatus == (int)FilingStatus.FilingStatusEnum.MFS)
                {
                    this.Title = string.Format(sb.ToString(), " or spouse", global::FenteDor.LorviLin.Interview.Properties.Settings.Default.FourDigitYear);
                }
                else //Otherwise, display nothing else.
                {
                    this.Title = string.Format(sb.ToString(), string.Empty, global::FenteDor.LorviLin.Interview.Properties.Settings.Default.FourDigitYear);
                }
            }

            #endregion

            #region Methods

            #region Disposing

            /// <summary>
            /// Disposes the component container when it exists, then lets the base panel dispose
            /// its own controls.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (disposing && this.components != null)
                {
                    this.components.Dispose();
                }

                base.Dispose(disposing);
            }

            #endregion

            #region InitializeComponent

        /// <summary>
        /// Creates and places the fixed controls: the checkbox column at x = 30, the Income header,
        /// the column headings panel, the row panel at y = 375 and the add bar. The add bar's
        /// position is changed at run time by addIncomeControls. The SetChildIndex calls set the
        /// stacking order of the panel's children.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbTip = new System.Windows.Forms.CheckBox();
            this.cbRentalOrRoyalty = new System.Windows.Forms.CheckBox();
            this.cbSchedules = new System.Windows.Forms.CheckBox();
            this.cbFarmIncomeOperation = new System.Windows.Forms.CheckBox();
            this.cbFarmIncomeRental = new System.Windows.Forms.CheckBox();
            this.cbAlimony = new System.Windows.Forms.CheckBox();
            this.lblIncome = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.lblAmount = new System.Windows.Forms.Label();
            this.lblTax = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.ddlIncomeTypes = new System.Windows.Forms.ComboBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.pnlIncomeControls = new System.Windows.Forms.Panel();
            this.cbScholarships = new System.Windows.Forms.CheckBox();
            this.cbRefundStateLocalIncomeTaxes = new System.Windows.Forms.CheckBox();
            this.cbDisabilityIncome = new System.Windows.Forms.CheckBox();
            this.dataPanel.SuspendLayout();
            this.panelContents.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(96, 500);
            // 
            // dataPanel
            // 
            this.dataPanel.AutoSize = false;
            this.dataPanel.Controls.Add(this.cbTip);
            this.dataPanel.Controls.Add(this.cbAlimony);
            this.dataPanel.Controls.Add(this.cbScholarships);
            this.dataPanel.Controls.Add(this.cbFarmIncomeRental);
            this.dataPanel.Controls.Add(this.cbFarmIncomeOperation);
            this.dataPanel.Controls.Add(this.cbSchedules);
            this.dataPanel.Controls.Add(this.cbRefundStateLocalIncomeTaxes);
            this.dataPanel.Controls.Add(this.cbRentalOrRoyalty);
            this.dataPanel.Controls.Add(this.lblIncome);
            this.dataPanel.Controls.Add(this.cbDisabilityIncome);
            this.dataPanel.Controls.Add(this.pnlIncomeControls);
            this.dataPanel.Controls.Add(this.panel1);
            this.dataPanel.Controls.Add(this.panel2);
            this.dataPanel.Size = new System.Drawing.Size(497, 475);
            this.dataPanel.Controls.SetChildIndex(this.panel2, 0);
            this.dataPanel.Controls.SetChildIndex(this.panel1, 0);
            this.dataPanel.Controls.SetChildIndex(this.pnlIncomeControls, 0);
            this.dataPanel.Controls.SetChildIndex(this.cbDisabilityIncome, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblIncome, 0);
            this.dataPanel.Controls.SetChildIndex(this.cbRentalOrRoyalty, 0);
            this.dataPanel.Controls.SetChildIndex(this.cbRefundStateLocalIncomeTaxes, 0);
            this.dataPanel.Controls.SetChildIndex(this.cbSchedules, 0);
            this.dataPanel.Controls.SetChildIndex(this.cbFarmIncomeOperation, 0);
            this.dataPanel.Controls.SetChildIndex(this.cbFarmIncomeRental, 0);
            this.dataPanel.Controls.SetChildIndex(this.cbScholarships, 0);
            this.dataPanel.Controls.SetChildIndex(this.cbAlimony, 0);
            this.dataPanel.Controls.SetChildIndex(this.cbTip, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new System.Drawing.Point(15, 500);
            // 
            // panelContents
            // 
            this.panelContents.AutoSize = false;
            this.panelContents.Size = new System.Drawing.Size(503, 481);
            // 
            // cbTip
            // 
            this.cbTip.AutoSize = true;
            this.cbTip.Location = new System.Drawing.Point(30, 90);
            this.cbTip.Name = "cbTip";
            this.cbTip.Size = new System.Drawing.Size(96, 21);
            this.cbTip.TabIndex = 1;
            this.cbTip.Text = "Tip Income";
            this.cbTip.UseVisualStyleBackColor = true;
            // 
            // cbRentalOrRoyalty
            // 
            this.cbRentalOrRoyalty.AutoSize = true;
            this.cbRentalOrRoyalty.Location = new System.Drawing.Point(30, 113);
            this.cbRentalOrRoyalty.Name = "cbRentalOrRoyalty";
            this.cbRentalOrRoyalty.Size = new System.Drawing.Size(180, 21);
            this.cbRentalOrRoyalty.TabIndex = 1;
            this.cbRentalOrRoyalty.Text = "Rental or royalty income";
            this.cbRentalOrRoyalty.UseVisualStyleBackColor = true;
            // 
            // cbSchedules
            // 
            this.cbSchedules.AutoSize = true;
            this.cbSchedules.Location = new System.Drawing.Point(30, 136);
            this.cbSchedules.Name = "cbSchedules";
            this.cbSchedules.Size = new System.Drawing.Size(423, 21);
            this.cbSchedules.TabIndex = 2;
            this.cbSchedules.Text = "Schedules K-1 from any partnerships, S-Corps, trust or estates";
            this.cbSchedules.UseVisualStyleBackColor = true;
            // 
            // cbFarmIncomeOperation
            // 
            this.cbFarmIncomeOperation.AutoSize = true;
            this.cbFarmIncomeOperation.Location = new System.Drawing.Point(30, 159);
            this.cbFarmIncomeOperation.Name = "cbFarmIncomeOperation";
            this.cbFarmIncomeOperation.Size = new System.Drawing.Size(288, 21);
            this.cbFarmIncomeOperation.TabIndex = 3;
            this.cbFarmIncomeOperation.Text = "Farm income from the operation of a farm";
            this.cbFarmIncomeOperation.UseVisualStyleBackColor = true;
            // 
            // cbFarmIncomeRental
            // 
            this.cbFarmIncomeRental.AutoSize = true;
            this.cbFarmIncomeRental.Location = new System.Drawing.Point(30, 182);
            this.cbFarmIncomeRental.Name = "cbFarmIncomeRental";
            this.cbFarmIncomeRental.Size = new System.Drawing.Size(309, 21);
            this.cbFarmIncomeRental.TabIndex = 4;
            this.cbFarmIncomeRental.Text = "Farm income from the rental of farm property";
            this.cbFarmIncomeRental.UseVisualStyleBackColor = true;
            // 
            // cbAlimony
            // 
            this.cbAlimony.AutoSize = true;
            this.cbAlimony.Location = new System.Drawing.Point(30, 205);
            this.cbAlimony.Name = "cbAlimony";
            this.cbAlimony.Size = new System.Drawing.Size(125, 21);
            this.cbAlimony.TabIndex = 5;
            this.cbAlimony.Text = "Alimony income";
            this.cbAlimony.UseVisualStyleBackColor = true;
            // 
            // lblIncome
            // 
            this.lblIncome.BackColor = System.Drawing.Color.Khaki;
            this.lblIncome.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIncome.Location = new System.Drawing.Point(24, 331);
            this.lblIncome.Name = "lblIncome";
            this.lblIncome.Size = new System.Drawing.Size(463, 22);
            this.lblIncome.TabIndex = 6;
            this.lblIncome.Text = "Income";
            this.lblIncome.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.lblAmount);
            this.panel1.Controls.Add(this.lblTax);
            this.panel1.Location = new System.Drawing.Point(24, 352);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(463, 22);
            this.panel1.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(372, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 20);
            this.label1.TabIndex = 10;
            this.label1.Text = "Tax ID";
            // 
            // lblAmount
            // 
            this.lblAmount.AutoSize = true;
            this.lblAmount.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAmount.Location = new System.Drawing.Point(186, 2);
            this.lblAmount.Name = "lblAmount";
            this.lblAmount.Size = new System.Drawing.Size(65, 20);
            this.lblAmount.TabIndex = 9;
            this.lblAmount.Text = "Amount";
            // 
            // lblTax
            // 
            this.lblTax.AutoSize = true;
            this.lblTax.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTax.Location = new System.Drawing.Point(282, 2);
            this.lblTax.Name = "lblTax";
            this.lblTax.Size = new System.Drawing.Size(34, 20);
            this.lblTax.TabIndex = 9;
            this.lblTax.Text = "Tax";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Khaki;
            this.panel2.Controls.Add(this.ddlIncomeTypes);
            this.panel2.Controls.Add(this.btnAdd);
            this.panel2.Location = new System.Drawing.Point(24, 430);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(463, 34);
            this.panel2.TabIndex = 9;
            // 
            // ddlIncomeTypes
            // 
            this.ddlIncomeTypes.AccessibleDescription = "Types of Income ";
            this.ddlIncomeTypes.AccessibleName = "";
            this.ddlIncomeTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlIncomeTypes.FormattingEnabled = true;
            this.ddlIncomeTypes.Location = new System.Drawing.Point(36, 7);
            this.ddlIncomeTypes.Name = "ddlIncomeTypes";
            this.ddlIncomeTypes.Size = new System.Drawing.Size(154, 24);
            this.ddlIncomeTypes.TabIndex = 0;
            // 
            // btnAdd
            // 
            this.btnAdd.AccessibleDescription = "Add income button";
            this.btnAdd.Location = new System.Drawing.Point(196, 5);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(55, 23);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // pnlIncomeControls
            // 
            this.pnlIncomeControls.Location = new System.Drawing.Point(24, 375);
            this.pnlIncomeControls.Name = "pnlIncomeControls";
            this.pnlIncomeControls.Size = new System.Drawing.Size(463, 54);
            this.pnlIncomeControls.TabIndex = 8;
            // 
            // cbScholarships
            // 
            this.cbScholarships.AutoSize = true;
            this.cbScholarships.Location = new System.Drawing.Point(30, 228);
            this.cbScholarships.Name = "cbScholarships";
            this.cbScholarships.Size = new System.Drawing.Size(241, 21);
            this.cbScholarships.TabIndex = 6;
            this.cbScholarships.Text = "Scholarships? (W-2, Form 1098T)";
            this.cbScholarships.UseVisualStyleBackColor = true;
            // 
            // cbRefundStateLocalIncomeTaxes
            // 
            this.cbRefundStateLocalIncomeTaxes.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.cbRefundStateLocalIncomeTaxes.Location = new System.Drawing.Point(30, 250);
            this.cbRefundStateLocalIncomeTaxes.Name = "cbRefundStateLocalIncomeTaxes";
            this.cbRefundStateLocalIncomeTaxes.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbRefundStateLocalIncomeTaxes.Size = new System.Drawing.Size(424, 41);
            this.cbRefundStateLocalIncomeTaxes.TabIndex = 7;
            this.cbRefundStateLocalIncomeTaxes.Text = "Tax refund of state/local income taxes previously used as an itemized deduction on" +
    " 1040 Sch A (Form 1099G)";
            this.cbRefundStateLocalIncomeTaxes.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.cbRefundStateLocalIncomeTaxes.UseVisualStyleBackColor = true;
            // 
            // cbDisabilityIncome
            // 
            this.cbDisabilityIncome.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.cbDisabilityIncome.Location = new System.Drawing.Point(30, 289);
            this.cbDisabilityIncome.Name = "cbDisabilityIncome";
            this.cbDisabilityIncome.Size = new System.Drawing.Size(451, 39);
            this.cbDisabilityIncome.TabIndex = 8;
            this.cbDisabilityIncome.Text = "Disability Income (such as payments from SS, VA, insurance, etc.)? (Form 1099R, W" +
    "-2)";
            this.cbDisabilityIncome.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.cbDisabilityIncome.UseVisualStyleBackColor = true;
            // 
            // TypesOfIncomeScreen
            // 
            this.AccessibleDescription = "Types Of Income ";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "TypesOfIncomeScreen";
            this.Size = new System.Drawing.Size(529, 533);
            this.dataPanel.ResumeLayout(false);
            this.dataPanel.PerformLayout();
            this.panelContents.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

            #endregion

            #endregion

            #region Variables
            public string IncomeAccessibleText;
            private IContainer components;
            private CheckBox cbTip;
            private CheckBox cbRentalOrRoyalty;
            private CheckBox cbFarmIncomeOperation;
            private CheckBox cbSchedules;
            private CheckBox cbAlimony;
            private CheckBox cbFarmIncomeRental;
            private Label lblIncome;
            private Panel panel1;
            private Label lblAmount;
            private Label lblTax;
            private Panel panel2;
            private ComboBox ddlIncomeTypes;
            private Button btnAdd;
            private Panel pnlIncomeControls;
            private Label label1;
            private CheckBox cbRefundStateLocalIncomeTaxes;
            private CheckBox cbScholarships;
            private CheckBox cbDisabilityIncome;
            #endregion
        }

    }
