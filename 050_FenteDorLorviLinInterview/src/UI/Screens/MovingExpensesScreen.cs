/*
 * A WinForms interview screen that collects two currency amounts for moving expenses and maps them
 * to and from a MovingExpenses bean. The Data getter builds a new bean from the two text boxes,
 * and the setter copies a bean's values back into them. SetValidationInfo marks both boxes as
 * currency fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.Logic.Validation;
using FenteDor.LorviLin.Interview;


namespace FenteDor.LorviLin.Interview.UI.Screens
{
	public class MovingExpensesScreen : TitleInterviewPanel
	{
		public const string SCREEN_KEY = "MOVING_EXPENSES_SCREEN";

		private FenteDor.LorviLin.Interview.Logic.MovingExpenses data;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblLine1;
		private System.Windows.Forms.TextBox txtMovingAmount;
		private System.Windows.Forms.Label lblLine2;
		private System.Windows.Forms.TextBox txtPackingAmount;
		private System.Windows.Forms.Label lblLine4;
		private System.Windows.Forms.Label lblLine3;
		private System.Windows.Forms.Label lblCondition2;
		private System.Windows.Forms.Label lblCondition1;
		private System.Windows.Forms.Label lblNotice;
		public MovingExpensesScreen()
		{
			InitializeComponent();
			// This must follow InitializeComponent, which creates lblLine2; it replaces the
			// resource text with a settings format string filled with the mileage rate in cents.
			lblLine2.Text = String.Format(FenteDor.LorviLin.Interview.Properties.Settings.Default.MileageRateAdjustmentText,
				FenteDor.LorviLin.Interview.Properties.Settings.Default.MileageRateInCents);
		}
		public override void SetValidationInfo(System.Windows.Forms.Control c)
		{
			base.SetValidationInfo(c);
			// Controls are matched by the Name set in InitializeComponent, so renaming a text box
			// silently drops its currency validation.
			switch (c.Name)
			{
				case "txtPackingAmount":
				case "txtMovingAmount":
					this.setValidation(FenteDor.LorviLin.Interview.Logic.Validation.Feature.ftCurrency);
					validationContext.errorMessage = "Moving expense amount not valid";
					break;
			}
		}
		public override FenteDor.LorviLin.Interview.Logic.XMLBean Data
		{
			get
			{
				// A new bean is built on every read; Convert.ToDecimal throws if either box holds
				// text that is not a decimal.
				this.data = new FenteDor.LorviLin.Interview.Logic.MovingExpenses(FenteDor.LorviLin.Interview.MainForm.DataDir);
				this.data.MovingExpense = Convert.ToDecimal(this.txtPackingAmount.Text);
				this.data.TravelExpenses = Convert.ToDecimal(this.txtMovingAmount.Text);
				return this.data;
			}
			set
			{
				// The cast throws InvalidCastException for any XMLBean that is not a
				// MovingExpenses.
				this.data = (FenteDor.LorviLin.Interview.Logic.MovingExpenses) value;
				this.txtPackingAmount.Text = this.data.MovingExpense.ToString();
				this.txtMovingAmount.Text = this.data.TravelExpenses.ToString();
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        private void InitializeComponent()
        {
            ComponentResourceManager res = new ComponentResourceManager(typeof(MovingExpensesScreen));
            this.lblNotice = new Label();
            this.lblLine1 = new Label();
            this.txtPackingAmount = new TextBox();
            this.lblLine2 = new Label();
            this.txtMovingAmount = new TextBox();
            this.lblLine3 = new Label();
            this.lblLine4 = new Label();
            this.lblCondition1 = new Label();
            this.lblCondition2 = new Label();
            this.dataPanel.SuspendLayout();
            this.panelContents.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(96, 467);
            // 
            // dataPanel
            // 
            this.dataPanel.AutoSize = false;
            this.dataPanel.Controls.Add(this.lblCondition2);
            this.dataPanel.Controls.Add(this.lblCondition1);
            this.dataPanel.Controls.Add(this.lblLine4);
            this.dataPanel.Controls.Add(this.lblLine3);
            this.dataPanel.Controls.Add(this.txtMovingAmount);
            this.dataPanel.Controls.Add(this.lblNotice);
            this.dataPanel.Controls.Add(this.lblLine2);
            this.dataPanel.Controls.Add(this.lblLine1);
            this.dataPanel.Controls.Add(this.txtPackingAmount);
            this.dataPanel.Size = new System.Drawing.Size(535, 442);
            this.dataPanel.Controls.SetChildIndex(this.txtPackingAmount, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblLine1, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblLine2, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblNotice, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
            this.dataPanel.Controls.SetChildIndex(this.txtMovingAmount, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblLine3, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblLine4, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblCondition1, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblCondition2, 0);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new System.Drawing.Point(15, 467);
            // 
            // panelContents
            // 
            this.panelContents.AutoSize = false;
            this.panelContents.Size = new System.Drawing.Size(539, 448);
            // 
            // lblNotice
            // 
            this.lblNotice.AccessibleDescription = "Do not include in lines 1 and 2 any amounts reimbursed by your employer, unless " +
                "these amounts are included in box 1 of your W-2 form.";
            this.lblNotice.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.lblNotice.Location = new System.Drawing.Point(24, 50);
            this.lblNotice.Name = "lblNotice";
            this.lblNotice.Size = new System.Drawing.Size(368, 57);
            this.lblNotice.TabIndex = 0;
            this.lblNotice.Text = "Do not include in lines 1 and 2 any amounts reimbursed by your employer, unless t" +
                "hese amounts are included in box 1 of your W-2 form.";
            // 
            // lblLine1
            // 
            this.lblLine1.AccessibleDescription = res.GetString("lblLine1.AccessibleDescription");
            this.lblLine1.Location = new System.Drawing.Point(24, 107);
            this.lblLine1.Name = "lblLine1";
            this.lblLine1.Size = new System.Drawing.Size(368, 107);
            this.lblLine1.TabIndex = 1;
            this.lblLine1.Text = res.GetString("lblLine1.Text");
            // 
            // txtPackingAmount
            // 
            this.txtPackingAmount.AccessibleDescription = res.GetString("txtPackingAmount.AccessibleDescription");
            this.txtPackingAmount.AccessibleName = "";
            this.txtPackingAmount.Location = new System.Drawing.Point(398, 178);
            this.txtPackingAmount.MaxLength = 10;
            this.txtPackingAmount.Name = "txtPackingAmount";
            this.txtPackingAmount.Size = new System.Drawing.Size(107, 23);
            this.txtPackingAmount.TabIndex = 2;
            this.txtPackingAmount.TextAlign = HorizontalAlignment.Right;
            // 
            // lblLine2
            // 
            this.lblLine2.AccessibleDescription = res.GetString("lblLine2.AccessibleDescription");
            this.lblLine2.Location = new System.Drawing.Point(24, 224);
            this.lblLine2.Name = "lblLine2";
            this.lblLine2.Size = new System.Drawing.Size(368, 136);
            this.lblLine2.TabIndex = 3;
            this.lblLine2.Text = res.GetString("lblLine2.Text");
            // 
            // txtMovingAmount
            // 
            this.txtMovingAmount.AccessibleDescription = res.GetString("txtMovingAmount.AccessibleDescription");
            this.txtMovingAmount.AccessibleName = "";
            this.txtMovingAmount.Location = new System.Drawing.Point(398, 337);
            this.txtMovingAmount.MaxLength = 10;
            this.txtMovingAmount.Name = "txtMovingAmount";
            this.txtMovingAmount.Size = new System.Drawing.Size(107, 23);
            this.txtMovingAmount.TabIndex = 4;
            this.txtMovingAmount.TextAlign = HorizontalAlignment.Right;
            // 
            // lblLine3
            // 
            this.lblLine3.AccessibleDescription = "If you moved in connection with your job or business or started a new job, you m" +
                "ay be able to take the deduction.";
            this.lblLine3.Location = new System.Drawing.Point(24, 373);
            this.lblLine3.Name = "lblLine3";
            this.lblLine3.Size = new System.Drawing.Size(481, 43);
            this.lblLine3.TabIndex = 5;
            this.lblLine3.Text = "If you moved in connection with your job or business or started a new job, you m" +
                "ay be able to take the deduction.";
            // 
            // lblLine4
            // 
            this.lblLine4.AutoSize = true;
            this.lblLine4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.lblLine4.Location = new System.Drawing.Point(278, 390);
            this.lblLine4.Name = "lblLine4";
            this.lblLine4.Size = new System.Drawing.Size(168, 17);
            this.lblLine4.TabIndex = 7;
            this.lblLine4.Text = "But your new job must";
            // 
            // lblCondition1
            // 
            this.lblCondition1.AccessibleDescription = "1. Be located at least 50 miles further from your old home than your old home was" +
                " from your old workplace.";
            this.lblCondition1.Location = new System.Drawing.Point(24, 416);
            this.lblCondition1.Name = "lblCondition1";
            this.lblCondition1.Size = new System.Drawing.Size(481, 41);
            this.lblCondition1.TabIndex = 6;
            this.lblCondition1.Text = "1. Be located at least 50 miles further from your old home than your old home was" +
                " from your old workplace.";
            // 
            // lblCondition2
            // 
            this.lblCondition2.AccessibleDescription = "2. If you had no former workplace, your new workplace must be at least 50 miles f" +
                "rom your old home.";
            this.lblCondition2.Location = new System.Drawing.Point(24, 457);
            this.lblCondition2.Name = "lblCondition2";
            this.lblCondition2.Size = new System.Drawing.Size(481, 43);
            this.lblCondition2.TabIndex = 7;
            this.lblCondition2.Text = "2. If you had no former workplace, your new workplace must be at least 50 miles f" +
                "rom your old home.";
            // 
            // MovingExpensesScreen
            // 
            this.AccessibleDescription = "Moving Expenses Screen";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "MovingExpensesScreen";
            this.Size = new System.Drawing.Size(572, 500);
            this.dataPanel.ResumeLayout(false);
            this.dataPanel.PerformLayout();
            this.panelContents.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
