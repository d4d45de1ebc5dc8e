namespace FenteDor.LorviLin.Interview.UI.Screens
{
    partial class DependentsScreen
    {
        // <summary> 
        // Required designer variable.
        // </summary>
        private System.ComponentModel.IContainer components = null;

        // <summary> 
        // Clean up any resources being used.
        // </summary>
        // <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        // <summary> 
        // Required method for Designer support - do not modify 
        // the contents of this method with the code editor.
        // </summary>
        private void InitializeComponent()
        {
            this.lblQualifiesAsADependent = new System.Windows.Forms.Label();
            this.btnHelpMe = new System.Windows.Forms.Button();
            this.lblAnyDependents = new System.Windows.Forms.Label();
            this.rbAnyDependentsYes = new System.Windows.Forms.RadioButton();
            this.rbAnyDependentsNo = new System.Windows.Forms.RadioButton();
            this.dataPanel.SuspendLayout();
            this.panelContents.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(96, 186);
            // 
            // dataPanel
            // 
            this.dataPanel.AutoSize = false;
            this.dataPanel.Controls.Add(this.lblQualifiesAsADependent);
            this.dataPanel.Controls.Add(this.rbAnyDependentsNo);
            this.dataPanel.Controls.Add(this.rbAnyDependentsYes);
            this.dataPanel.Controls.Add(this.lblAnyDependents);
            this.dataPanel.Controls.Add(this.btnHelpMe);
            this.dataPanel.Size = new System.Drawing.Size(531, 162);
            this.dataPanel.Controls.SetChildIndex(this.btnHelpMe, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblAnyDependents, 0);
            this.dataPanel.Controls.SetChildIndex(this.rbAnyDependentsYes, 0);
            this.dataPanel.Controls.SetChildIndex(this.rbAnyDependentsNo, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblQualifiesAsADependent, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new System.Drawing.Point(15, 186);
            // 
            // panelContents
            // 
            this.panelContents.AutoSize = false;
            this.panelContents.Size = new System.Drawing.Size(537, 167);
            // 
            // lblQualifiesAsADependent
            // 
            this.lblQualifiesAsADependent.Location = new System.Drawing.Point(24, 61);
            this.lblQualifiesAsADependent.Name = "lblQualifiesAsADependent";
            this.lblQualifiesAsADependent.Size = new System.Drawing.Size(237, 46);
            this.lblQualifiesAsADependent.TabIndex = 3;
            this.lblQualifiesAsADependent.Text = "Not sure whether someone qualifies as a dependent?";
            // 
            // btnHelpMe
            // 
            this.btnHelpMe.AccessibleDescription = "Dependent qualifications help";
            this.btnHelpMe.Location = new System.Drawing.Point(267, 61);
            this.btnHelpMe.Name = "btnHelpMe";
            this.btnHelpMe.Size = new System.Drawing.Size(75, 25);
            this.btnHelpMe.TabIndex = 4;
            this.btnHelpMe.Text = "Help Me";
            this.btnHelpMe.UseVisualStyleBackColor = true;
            this.btnHelpMe.Click += new System.EventHandler(this.btnHelpMe_Click);
            // 
            // lblAnyDependents
            // 
            this.lblAnyDependents.AutoSize = true;
            this.lblAnyDependents.Location = new System.Drawing.Point(24, 107);
            this.lblAnyDependents.Name = "lblAnyDependents";
            this.lblAnyDependents.Size = new System.Drawing.Size(181, 17);
            this.lblAnyDependents.TabIndex = 0;
            this.lblAnyDependents.Text = "Are there any dependents?";
            // 
            // rbAnyDependentsYes
            // 
            this.rbAnyDependentsYes.AccessibleDescription = "Are there any dependents?";
            this.rbAnyDependentsYes.AutoSize = true;
            this.rbAnyDependentsYes.Location = new System.Drawing.Point(278, 107);
            this.rbAnyDependentsYes.Name = "rbAnyDependentsYes";
            this.rbAnyDependentsYes.Size = new System.Drawing.Size(50, 21);
            this.rbAnyDependentsYes.TabIndex = 1;
            this.rbAnyDependentsYes.TabStop = true;
            this.rbAnyDependentsYes.Text = "Yes";
            this.rbAnyDependentsYes.UseVisualStyleBackColor = true;
            this.rbAnyDependentsYes.CheckedChanged += new System.EventHandler(this.rbAnyDependentsYes_CheckedChanged);
            // 
            // rbAnyDependentsNo
            // 
            this.rbAnyDependentsNo.AccessibleDescription = "Are there any dependents?";
            this.rbAnyDependentsNo.AutoSize = true;
            this.rbAnyDependentsNo.Location = new System.Drawing.Point(327, 107);
            this.rbAnyDependentsNo.Name = "rbAnyDependentsNo";
            this.rbAnyDependentsNo.Size = new System.Drawing.Size(44, 21);
            this.rbAnyDependentsNo.TabIndex = 2;
            this.rbAnyDependentsNo.TabStop = true;
            this.rbAnyDependentsNo.Text = "No";
            this.rbAnyDependentsNo.UseVisualStyleBackColor = true;
            this.rbAnyDependentsNo.CheckedChanged += new System.EventHandler(this.rbAnyDependentsNo_CheckedChanged);
            // 
            // DependentsScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DependentsScreen";
            this.Size = new System.Drawing.Size(567, 219);
            this.dataPanel.ResumeLayout(false);
            this.dataPanel.PerformLayout();
            this.panelContents.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblQualifiesAsADependent;
        private System.Windows.Forms.RadioButton rbAnyDependentsNo;
        private System.Windows.Forms.Button btnHelpMe;
        private System.Windows.Forms.RadioButton rbAnyDependentsYes;
        private System.Windows.Forms.Label lblAnyDependents;
    }
}
