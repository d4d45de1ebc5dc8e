namespace FenteDor.LorviLin.Reports
{
    partial class LabelCriteria
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LabelCriteria));
            this.panel1 = new System.Windows.Forms.Panel();
            this.copiesTextBox = new System.Windows.Forms.TextBox();
            this.copiesLabel = new System.Windows.Forms.Label();
            this.startColTextBox = new System.Windows.Forms.TextBox();
            this.startRowTextBox = new System.Windows.Forms.TextBox();
            this.startingColLabel = new System.Windows.Forms.Label();
            this.startingRowLabel = new System.Windows.Forms.Label();
            this.labelStyleComboBox = new System.Windows.Forms.ComboBox();
            this.startingStyleLabel = new System.Windows.Forms.Label();
            this.labelOptionsGroupBox = new System.Windows.Forms.GroupBox();
            this.leftMarginTextBox = new System.Windows.Forms.TextBox();
            this.topMarginTextBox = new System.Windows.Forms.TextBox();
            this.leftMarginLabel = new System.Windows.Forms.Label();
            this.topMarginLabel = new System.Windows.Forms.Label();
            this.printPhoneCheckBox = new System.Windows.Forms.CheckBox();
            this.storeButton = new System.Windows.Forms.Button();
            this.printButton = new System.Windows.Forms.Button();
            this.clearButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.helpButton = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.labelOptionsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.copiesTextBox);
            this.panel1.Controls.Add(this.copiesLabel);
            this.panel1.Controls.Add(this.startColTextBox);
            this.panel1.Controls.Add(this.startRowTextBox);
            this.panel1.Controls.Add(this.startingColLabel);
            this.panel1.Controls.Add(this.startingRowLabel);
            this.panel1.Controls.Add(this.labelStyleComboBox);
            this.panel1.Controls.Add(this.startingStyleLabel);
            this.panel1.Location = new System.Drawing.Point(13, 15);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(204, 131);
            this.panel1.TabIndex = 0;
            // 
            // copiesTextBox
            // 
            this.copiesTextBox.Location = new System.Drawing.Point(134, 95);
            this.copiesTextBox.Name = "copiesTextBox";
            this.copiesTextBox.Size = new System.Drawing.Size(57, 20);
            this.copiesTextBox.TabIndex = 7;
            this.copiesTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.copiesTextBox_KeyPress);
            // 
            // copiesLabel
            // 
            this.copiesLabel.AutoSize = true;
            this.copiesLabel.Location = new System.Drawing.Point(5, 98);
            this.copiesLabel.Name = "copiesLabel";
            this.copiesLabel.Size = new System.Drawing.Size(73, 13);
            this.copiesLabel.TabIndex = 6;
            this.copiesLabel.Text = "Copies/Label:";
            // 
            // startColTextBox
            // 
            this.startColTextBox.Location = new System.Drawing.Point(134, 69);
            this.startColTextBox.Name = "startColTextBox";
            this.startColTextBox.Size = new System.Drawing.Size(57, 20);
            this.startColTextBox.TabIndex = 5;
            this.startColTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startColTextBox_KeyPress);
            // 
            // startRowTextBox
            // 
            this.startRowTextBox.Location = new System.Drawing.Point(134, 43);
            this.startRowTextBox.Name = "startRowTextBox";
            this.startRowTextBox.Size = new System.Drawing.Size(57, 20);
            this.startRowTextBox.TabIndex = 4;
            this.startRowTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startRowTextBox_KeyPress);
            // 
            // startingColLabel
            // 
            this.startingColLabel.AutoSize = true;
            this.startingColLabel.Location = new System.Drawing.Point(5, 72);
            this.startingColLabel.Name = "startingColLabel";
            this.startingColLabel.Size = new System.Drawing.Size(113, 13);
            this.startingColLabel.TabIndex = 3;
            this.startingColLabel.Text = "Starting Label Column:";
            // 
            // startingRowLabel
            // 
            this.startingRowLabel.AutoSize = true;
            this.startingRowLabel.Location = new System.Drawing.Point(5, 46);
            this.startingRowLabel.Name = "startingRowLabel";
            this.startingRowLabel.Size = new System.Drawing.Size(100, 13);
            this.startingRowLabel.TabIndex = 2;
            this.startingRowLabel.Text = "Starting Label Row:";
            // 
            // labelStyleComboBox
            // 
            this.labelStyleComboBox.FormattingEnabled = true;
            this.labelStyleComboBox.Location = new System.Drawing.Point(108, 13);
            this.labelStyleComboBox.Name = "labelStyleComboBox";
            this.labelStyleComboBox.Size = new System.Drawing.Size(83, 21);
            this.labelStyleComboBox.TabIndex = 1;
            this.labelStyleComboBox.SelectionChangeCommitted += new System.EventHandler(this.labelStyleComboBox_SelectionChangeCommitted);
            this.labelStyleComboBox.SelectedIndexChanged += new System.EventHandler(this.labelStyleComboBox_SelectedIndexChanged);
            // 
            // startingStyleLabel
            // 
            this.startingStyleLabel.AutoSize = true;
            this.startingStyleLabel.Location = new System.Drawing.Point(5, 16);
            this.startingStyleLabel.Name = "startingStyleLabel";
            this.startingStyleLabel.Size = new System.Drawing.Size(72, 13);
            this.startingStyleLabel.TabIndex = 0;
            this.startingStyleLabel.Text = "Starting Style:";
            // 
            // labelOptionsGroupBox
            // 
            this.labelOptionsGroupBox.Controls.Add(this.leftMarginTextBox);
            this.labelOptionsGroupBox.Controls.Add(this.topMarginTextBox);
            this.labelOptionsGroupBox.Controls.Add(this.leftMarginLabel);
            this.labelOptionsGroupBox.Controls.Add(this.topMarginLabel);
            this.labelOptionsGroupBox.Controls.Add(this.printPhoneCheckBox);
            this.labelOptionsGroupBox.Location = new System.Drawing.Point(13, 163);
            this.labelOptionsGroupBox.Name = "labelOptionsGroupBox";
            this.labelOptionsGroupBox.Size = new System.Drawing.Size(204, 97);
            this.labelOptionsGroupBox.TabIndex = 1;
            this.labelOptionsGroupBox.TabStop = false;
            this.labelOptionsGroupBox.Text = "Label Options";
            // 
            // leftMarginTextBox
            // 
            this.leftMarginTextBox.Location = new System.Drawing.Point(134, 67);
            this.leftMarginTextBox.Name = "leftMarginTextBox";
            this.leftMarginTextBox.Size = new System.Drawing.Size(57, 20);
            this.leftMarginTextBox.TabIndex = 5;
            // 
            // topMarginTextBox
            // 
            this.topMarginTextBox.Location = new System.Drawing.Point(134, 41);
            this.topMarginTextBox.Name = "topMarginTextBox";
            this.topMarginTextBox.Size = new System.Drawing.Size(57, 20);
            this.topMarginTextBox.TabIndex = 4;
            // 
            // leftMarginLabel
            // 
            this.leftMarginLabel.AutoSize = true;
            this.leftMarginLabel.Location = new System.Drawing.Point(15, 70);
            this.leftMarginLabel.Name = "leftMarginLabel";
            this.leftMarginLabel.Size = new System.Drawing.Size(103, 13);
            this.leftMarginLabel.TabIndex = 3;
            this.leftMarginLabel.Text = "Left Margin: (inches)";
            // 
            // topMarginLabel
            // 
            this.topMarginLabel.AutoSize = true;
            this.topMarginLabel.Location = new System.Drawing.Point(15, 44);
            this.topMarginLabel.Name = "topMarginLabel";
            this.topMarginLabel.Size = new System.Drawing.Size(104, 13);
            this.topMarginLabel.TabIndex = 2;
            this.topMarginLabel.Text = "Top Margin: (inches)";
            // 
            // printPhoneCheckBox
            // 
            this.printPhoneCheckBox.AutoSize = true;
            this.printPhoneCheckBox.Location = new System.Drawing.Point(12, 20);
            this.printPhoneCheckBox.Name = "printPhoneCheckBox";
            this.printPhoneCheckBox.Size = new System.Drawing.Size(118, 17);
            this.printPhoneCheckBox.TabIndex = 0;
            this.printPhoneCheckBox.Text = "Print phone number";
            this.printPhoneCheckBox.UseVisualStyleBackColor = true;
            // 
            // storeButton
            // 
            this.storeButton.Location = new System.Drawing.Point(232, 15);
            this.storeButton.Name = "storeButton";
            this.storeButton.Size = new System.Drawing.Size(75, 23);
            this.storeButton.TabIndex = 2;
            this.storeButton.Text = "&Store";
            this.storeButton.UseVisualStyleBackColor = true;
            this.storeButton.Click += new System.EventHandler(this.storeButton_Click);
            // 
            // printButton
            // 
            this.printButton.Location = new System.Drawing.Point(232, 51);
            this.printButton.Name = "printButton";
            this.printButton.Size = new System.Drawing.Size(75, 23);
            this.printButton.TabIndex = 3;
            this.printButton.Text = "&Print";
            this.printButton.UseVisualStyleBackColor = true;
            this.printButton.Click += new System.EventHandler(this.printButton_Click);
            // 
            // clearButton
            // 
            this.clearButton.Location = new System.Drawing.Point(232, 87);
            this.clearButton.Name = "clearButton";
            this.clearButton.Size = new System.Drawing.Size(75, 23);
            this.clearButton.TabIndex = 4;
            this.clearButton.Text = "Clea&r";
            this.toolTip.SetToolTip(this.clearButton, "Clear all labels stored for printing");
            this.clearButton.UseVisualStyleBackColor = true;
            this.clearButton.Click += new System.EventHandler(this.clearButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(232, 123);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 5;
            this.closeButton.Text = "&Close";
            this.toolTip.SetToolTip(this.closeButton, "Cancel this label but leave all stored labels");
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // helpButton
            // 
            this.helpButton.Location = new System.Drawing.Point(232, 159);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(75, 23);
            this.helpButton.TabIndex = 6;
            this.helpButton.Text = "&Help";
            this.toolTip.SetToolTip(this.helpButton, "Display Help");
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // LabelCriteria
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(316, 276);
            this.Controls.Add(this.helpButton);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.clearButton);
            this.Controls.Add(this.printButton);
            this.Controls.Add(this.storeButton);
            this.Controls.Add(this.labelOptionsGroupBox);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LabelCriteria";
            this.ShowIcon = false;
            this.Text = "Label Criteria";
            this.Load += new System.EventHandler(this.LabelCriteria_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.LabelCriteria_KeyPress);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TWLabelCriteria_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LabelCriteria_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.labelOptionsGroupBox.ResumeLayout(false);
            this.labelOptionsGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox labelStyleComboBox;
        private System.Windows.Forms.Label startingStyleLabel;
        private System.Windows.Forms.TextBox copiesTextBox;
        private System.Windows.Forms.Label copiesLabel;
        private System.Windows.Forms.TextBox startColTextBox;
        private System.Windows.Forms.TextBox startRowTextBox;
        private System.Windows.Forms.Label startingColLabel;
        private System.Windows.Forms.Label startingRowLabel;
        private System.Windows.Forms.GroupBox labelOptionsGroupBox;
        private System.Windows.Forms.CheckBox printPhoneCheckBox;
        private System.Windows.Forms.TextBox leftMarginTextBox;
        private System.Windows.Forms.TextBox topMarginTextBox;
        private System.Windows.Forms.Label leftMarginLabel;
        private System.Windows.Forms.Label topMarginLabel;
        private System.Windows.Forms.Button storeButton;
        private System.Windows.Forms.Button printButton;
        private System.Windows.Forms.Button clearButton;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Button helpButton;
        private System.Windows.Forms.ToolTip toolTip;
    }
}
