#pragma warning disable 1591


namespace FenteDor.LorviLin.Interview.UI.Screens
{
	partial class SpecialProcessingScreen
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
	
		Logic.SpecialProcessing data = null;
	
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	
		#region Component Designer generated code
	
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.rbNone = new System.Windows.Forms.RadioButton();
			this.rbDesertStorm = new System.Windows.Forms.RadioButton();
			this.rbHaiti = new System.Windows.Forms.RadioButton();
			this.rbFormerYugoslavia = new System.Windows.Forms.RadioButton();
			this.rbUNOperation = new System.Windows.Forms.RadioButton();
			this.rbJointGuard = new System.Windows.Forms.RadioButton();
			this.rbJointForge = new System.Windows.Forms.RadioButton();
			this.rbNorthernWatch = new System.Windows.Forms.RadioButton();
			this.rbOperationAlliedForce = new System.Windows.Forms.RadioButton();
			this.rbNorthernForge = new System.Windows.Forms.RadioButton();
			this.rbEnduringFreedom = new System.Windows.Forms.RadioButton();
			this.rbCombatZone = new System.Windows.Forms.RadioButton();
			this.dataPanel.SuspendLayout();
			this.panelContents.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnNext
			// 
			this.btnNext.Location = new System.Drawing.Point(96, 231);
			// 
			// dataPanel
			// 
			this.dataPanel.AutoSize = false;
			this.dataPanel.Controls.Add(this.rbNone);
			this.dataPanel.Controls.Add(this.rbJointGuard);
			this.dataPanel.Controls.Add(this.rbCombatZone);
			this.dataPanel.Controls.Add(this.rbEnduringFreedom);
			this.dataPanel.Controls.Add(this.rbNorthernForge);
			this.dataPanel.Controls.Add(this.rbOperationAlliedForce);
			this.dataPanel.Controls.Add(this.rbNorthernWatch);
			this.dataPanel.Controls.Add(this.rbJointForge);
			this.dataPanel.Controls.Add(this.rbUNOperation);
			this.dataPanel.Controls.Add(this.rbFormerYugoslavia);
			this.dataPanel.Controls.Add(this.rbDesertStorm);
			this.dataPanel.Controls.Add(this.rbHaiti);
			this.dataPanel.Size = new System.Drawing.Size(453, 206);
			this.dataPanel.Controls.SetChildIndex(this.rbHaiti, 0);
			this.dataPanel.Controls.SetChildIndex(this.rbDesertStorm, 0);
			this.dataPanel.Controls.SetChildIndex(this.rbFormerYugoslavia, 0);
			this.dataPanel.Controls.SetChildIndex(this.rbUNOperation, 0);
			this.dataPanel.Controls.SetChildIndex(this.rbJointForge, 0);
			this.dataPanel.Controls.SetChildIndex(this.rbNorthernWatch, 0);
			this.dataPanel.Controls.SetChildIndex(this.rbOperationAlliedForce, 0);
			this.dataPanel.Controls.SetChildIndex(this.rbNorthernForge, 0);
			this.dataPanel.Controls.SetChildIndex(this.rbEnduringFreedom, 0);
			this.dataPanel.Controls.SetChildIndex(this.rbCombatZone, 0);
			this.dataPanel.Controls.SetChildIndex(this.rbJointGuard, 0);
			this.dataPanel.Controls.SetChildIndex(this.rbNone, 0);
			this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
			// 
			// btnPrevious
			// 
			this.btnPrevious.Location = new System.Drawing.Point(15, 231);
			// 
			// panelContents
			// 
			this.panelContents.AutoSize = false;
			this.panelContents.Size = new System.Drawing.Size(459, 212);
			// 
			// rbNone
			// 
			this.rbNone.AccessibleDescription = "Is taxpayer available for special processing?";
			this.rbNone.AutoSize = true;
			this.rbNone.Location = new System.Drawing.Point(30, 47);
			this.rbNone.Name = "rbNone";
			this.rbNone.Size = new System.Drawing.Size(60, 21);
			this.rbNone.TabIndex = 0;
			this.rbNone.TabStop = true;
			this.rbNone.Text = "None";
			this.rbNone.UseVisualStyleBackColor = true;
			// 
			// rbDesertStorm
			// 
			this.rbDesertStorm.AccessibleDescription = "Is taxpayer available for special processing?";
			this.rbDesertStorm.AutoSize = true;
			this.rbDesertStorm.Location = new System.Drawing.Point(30, 70);
			this.rbDesertStorm.Name = "rbDesertStorm";
			this.rbDesertStorm.Size = new System.Drawing.Size(109, 21);
			this.rbDesertStorm.TabIndex = 1;
			this.rbDesertStorm.TabStop = true;
			this.rbDesertStorm.Text = "Desert Storm";
			this.rbDesertStorm.UseVisualStyleBackColor = true;
			this.rbDesertStorm.CheckedChanged += new System.EventHandler(this.rbDesertStorm_CheckedChanged);
			// 
			// rbHaiti
			// 
			this.rbHaiti.AccessibleDescription = "Is taxpayer available for special processing?";
			this.rbHaiti.AutoSize = true;
			this.rbHaiti.Location = new System.Drawing.Point(30, 93);
			this.rbHaiti.Name = "rbHaiti";
			this.rbHaiti.Size = new System.Drawing.Size(54, 21);
			this.rbHaiti.TabIndex = 2;
			this.rbHaiti.TabStop = true;
			this.rbHaiti.Text = "Haiti";
			this.rbHaiti.UseVisualStyleBackColor = true;
			// 
			// rbFormerYugoslavia
			// 
			this.rbFormerYugoslavia.AccessibleDescription = "Is taxpayer available for special processing?";
			this.rbFormerYugoslavia.AutoSize = true;
			this.rbFormerYugoslavia.Location = new System.Drawing.Point(30, 116);
			this.rbFormerYugoslavia.Name = "rbFormerYugoslavia";
			this.rbFormerYugoslavia.Size = new System.Drawing.Size(144, 21);
			this.rbFormerYugoslavia.TabIndex = 3;
			this.rbFormerYugoslavia.TabStop = true;
			this.rbFormerYugoslavia.Text = "Former Yugoslavia";
			this.rbFormerYugoslavia.UseVisualStyleBackColor = true;
			// 
			// rbUNOperation
			// 
			this.rbUNOperation.AccessibleDescription = "Is taxpayer available for special processing?";
			this.rbUNOperation.AutoSize = true;
			this.rbUNOperation.Location = new System.Drawing.Point(30, 139);
			this.rbUNOperation.Name = "rbUNOperation";
			this.rbUNOperation.Size = new System.Drawing.Size(113, 21);
			this.rbUNOperation.TabIndex = 4;
			this.rbUNOperation.TabStop = true;
			this.rbUNOperation.Text = "UN Operation";
			this.rbUNOperation.UseVisualStyleBackColor = true;
			// 
			// rbJointGuard
			// 
			this.rbJointGuard.AccessibleDescription = "Is taxpayer available for special processing?";
			this.rbJointGuard.AutoSize = true;
			this.rbJointGuard.Location = new System.Drawing.Point(30, 162);
			this.rbJointGuard.Name = "rbJointGuard";
			this.rbJointGuard.Size = new System.Drawing.Size(100, 21);
			this.rbJointGuard.TabIndex = 5;
			this.rbJointGuard.TabStop = true;
			this.rbJointGuard.Text = "Joint Guard";
			this.rbJointGuard.UseVisualStyleBackColor = true;
			// 
			// rbJointForge
			// 
			this.rbJointForge.AccessibleDescription = "Is taxpayer available for special processing?";
			this.rbJointForge.AutoSize = true;
			this.rbJointForge.Location = new System.Drawing.Point(175, 47);
			this.rbJointForge.Name = "rbJointForge";
			this.rbJointForge.Size = new System.Drawing.Size(97, 21);
			this.rbJointForge.TabIndex = 6;
			this.rbJointForge.TabStop = true;
			this.rbJointForge.Text = "Joint Forge";
			this.rbJointForge.UseVisualStyleBackColor = true;
			// 
			// rbNorthernWatch
			// 
			this.rbNorthernWatch.AccessibleDescription = "Is taxpayer available for special processing?";
			this.rbNorthernWatch.AutoSize = true;
			this.rbNorthernWatch.Location = new System.Drawing.Point(175, 70);
			this.rbNorthernWatch.Name = "rbNorthernWatch";
			this.rbNorthernWatch.Size = new System.Drawing.Size(126, 21);
			this.rbNorthernWatch.TabIndex = 7;
			this.rbNorthernWatch.TabStop = true;
			this.rbNorthernWatch.Text = "Northern Watch";
			this.rbNorthernWatch.UseVisualStyleBackColor = true;
			// 
			// rbOperationAlliedForce
			// 
			this.rbOperationAlliedForce.AccessibleDescription = "Is taxpayer available for special processing?";
			this.rbOperationAlliedForce.AutoSize = true;
			this.rbOperationAlliedForce.Location = new System.Drawing.Point(175, 93);
			this.rbOperationAlliedForce.Name = "rbOperationAlliedForce";
			this.rbOperationAlliedForce.Size = new System.Drawing.Size(167, 21);
			this.rbOperationAlliedForce.TabIndex = 8;
			this.rbOperationAlliedForce.TabStop = true;
			this.rbOperationAlliedForce.Text = "Operation Allied Force";
			this.rbOperationAlliedForce.UseVisualStyleBackColor = true;
			// 
			// rbNorthernForge
			// 
			this.rbNorthernForge.AccessibleDescription = "Is taxpayer available for special processing?";
			this.rbNorthernForge.AutoSize = true;
			this.rbNorthernForge.Location = new System.Drawing.Point(175, 116);
			this.rbNorthernForge.Name = "rbNorthernForge";
			this.rbNorthernForge.Size = new System.Drawing.Size(123, 21);
			this.rbNorthernForge.TabIndex = 9;
			this.rbNorthernForge.TabStop = true;
			this.rbNorthernForge.Text = "Northern Forge";
			this.rbNorthernForge.UseVisualStyleBackColor = true;
			// 
			// rbEnduringFreedom
			// 
			this.rbEnduringFreedom.AccessibleDescription = "Is taxpayer available for special processing?";
			this.rbEnduringFreedom.AutoSize = true;
			this.rbEnduringFreedom.Location = new System.Drawing.Point(175, 139);
			this.rbEnduringFreedom.Name = "rbEnduringFreedom";
			this.rbEnduringFreedom.Size = new System.Drawing.Size(143, 21);
			this.rbEnduringFreedom.TabIndex = 10;
			this.rbEnduringFreedom.TabStop = true;
			this.rbEnduringFreedom.Text = "Enduring Freedom";
			this.rbEnduringFreedom.UseVisualStyleBackColor = true;
			// 
			// rbCombatZone
			// 
			this.rbCombatZone.AccessibleDescription = "Is taxpayer available for special processing?";
			this.rbCombatZone.AutoSize = true;
			this.rbCombatZone.Location = new System.Drawing.Point(175, 162);
			this.rbCombatZone.Name = "rbCombatZone";
			this.rbCombatZone.Size = new System.Drawing.Size(111, 21);
			this.rbCombatZone.TabIndex = 11;
			this.rbCombatZone.TabStop = true;
			this.rbCombatZone.Text = "Combat Zone";
			this.rbCombatZone.UseVisualStyleBackColor = true;
			// 
			// SpecialProcessingScreen
			// 
			this.AccessibleDescription = "SpecialProcessingScreen";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "SpecialProcessingScreen";
			this.Size = new System.Drawing.Size(494, 266);
			this.dataPanel.ResumeLayout(false);
			this.dataPanel.PerformLayout();
			this.panelContents.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	
		private System.Windows.Forms.RadioButton rbNone;
		private System.Windows.Forms.RadioButton rbCombatZone;
		private System.Windows.Forms.RadioButton rbEnduringFreedom;
		private System.Windows.Forms.RadioButton rbNorthernForge;
		private System.Windows.Forms.RadioButton rbOperationAlliedForce;
		private System.Windows.Forms.RadioButton rbNorthernWatch;
		private System.Windows.Forms.RadioButton rbJointForge;
		private System.Windows.Forms.RadioButton rbJointGuard;
		private System.Windows.Forms.RadioButton rbUNOperation;
		private System.Windows.Forms.RadioButton rbFormerYugoslavia;
		private System.Windows.Forms.RadioButton rbDesertStorm;
		private System.Windows.Forms.RadioButton rbHaiti;
	}
}
#pragma warning restore 1591
