namespace Sollavo.Mfa
{
    partial class PairingForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PairingForm));
            imgBarCode = new System.Windows.Forms.PictureBox();
            protectInfo = new System.Windows.Forms.PictureBox();
            pairingToolTip = new System.Windows.Forms.ToolTip(components);
            btnCancel = new System.Windows.Forms.Button();
            btnContinue = new System.Windows.Forms.Button();
            lblTroubleScanning = new System.Windows.Forms.Label();
            txtManualCode = new System.Windows.Forms.TextBox();
            btnCopyManualCode = new System.Windows.Forms.Button();
            lnklblNeedHelp = new System.Windows.Forms.LinkLabel();
            pictInfoIcon = new System.Windows.Forms.PictureBox();
            manualPairingToolTip = new System.Windows.Forms.ToolTip(components);
            ((System.ComponentModel.ISupportInitialize)imgBarCode).BeginInit();
            ((System.ComponentModel.ISupportInitialize)protectInfo).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictInfoIcon).BeginInit();
            SuspendLayout();
            // 
            // imgBarCode
            // 
            imgBarCode.ImageLocation = "";
            imgBarCode.Location = new System.Drawing.Point(164, 212);
            imgBarCode.Name = "imgBarCode";
            imgBarCode.Size = new System.Drawing.Size(225, 178);
            imgBarCode.TabIndex = 3;
            imgBarCode.TabStop = false;
            // 
            // protectInfo
            // 
            protectInfo.Image = (System.Drawing.Image)resources.GetObject("protectInfo.Image");
            protectInfo.Location = new System.Drawing.Point(-55, -3);
            protectInfo.Name = "protectInfo";
            protectInfo.Size = new System.Drawing.Size(556, 194);
            protectInfo.TabIndex = 5;
            protectInfo.TabStop = false;
            // 
            // pairingToolTip
            // 
            pairingToolTip.AutoPopDelay = 15000;
            pairingToolTip.BackColor = System.Drawing.SystemColors.ControlText;
            pairingToolTip.ForeColor = System.Drawing.SystemColors.InactiveBorder;
            pairingToolTip.InitialDelay = 500;
            pairingToolTip.IsBalloon = true;
            pairingToolTip.ReshowDelay = 100;
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Highlight;
            btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnCancel.Location = new System.Drawing.Point(205, 530);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(137, 50);
            btnCancel.TabIndex = 8;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            // 
            // btnContinue
            // 
            btnContinue.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Highlight;
            btnContinue.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnContinue.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnContinue.Location = new System.Drawing.Point(348, 530);
            btnContinue.Name = "btnContinue";
            btnContinue.Size = new System.Drawing.Size(136, 50);
            btnContinue.TabIndex = 9;
            btnContinue.Text = "Continue";
            btnContinue.UseVisualStyleBackColor = true;
            btnContinue.Click += btnContinue_Click;
            // 
            // lblTroubleScanning
            // 
            lblTroubleScanning.AutoSize = true;
            lblTroubleScanning.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lblTroubleScanning.Location = new System.Drawing.Point(126, 416);
            lblTroubleScanning.Name = "lblTroubleScanning";
            lblTroubleScanning.Size = new System.Drawing.Size(287, 17);
            lblTroubleScanning.TabIndex = 11;
            lblTroubleScanning.Text = "Trouble scanning? Enter the code manually.";
            // 
            // txtManualCode
            // 
            txtManualCode.BackColor = System.Drawing.SystemColors.ControlLightLight;
            txtManualCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            txtManualCode.Location = new System.Drawing.Point(34, 436);
            txtManualCode.Name = "txtManualCode";
            txtManualCode.ReadOnly = true;
            txtManualCode.Size = new System.Drawing.Size(435, 21);
            txtManualCode.TabIndex = 12;
            // 
            // btnCopyManualCode
            // 
            btnCopyManualCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnCopyManualCode.Location = new System.Drawing.Point(207, 463);
            btnCopyManualCode.Name = "btnCopyManualCode";
            btnCopyManualCode.Size = new System.Drawing.Size(107, 29);
            btnCopyManualCode.TabIndex = 13;
            btnCopyManualCode.Text = "Copy Code";
            btnCopyManualCode.UseVisualStyleBackColor = true;
            btnCopyManualCode.Click += btnCopyManualCode_Click;
            // 
            // lnklblNeedHelp
            // 
            lnklblNeedHelp.AutoSize = true;
            lnklblNeedHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lnklblNeedHelp.Location = new System.Drawing.Point(12, 563);
            lnklblNeedHelp.Name = "lnklblNeedHelp";
            lnklblNeedHelp.Size = new System.Drawing.Size(81, 17);
            lnklblNeedHelp.TabIndex = 14;
            lnklblNeedHelp.TabStop = true;
            lnklblNeedHelp.Text = "Need help?";
            lnklblNeedHelp.LinkClicked += lnklblNeedHelp_LinkClicked;
            // 
            // pictInfoIcon
            // 
            pictInfoIcon.Image = (System.Drawing.Image)resources.GetObject("pictInfoIcon.Image");
            pictInfoIcon.Location = new System.Drawing.Point(397, 412);
            pictInfoIcon.Name = "pictInfoIcon";
            pictInfoIcon.Size = new System.Drawing.Size(16, 18);
            pictInfoIcon.TabIndex = 15;
            pictInfoIcon.TabStop = false;
            // 
            // manualPairingToolTip
            // 
            manualPairingToolTip.AutoPopDelay = 15000;
            manualPairingToolTip.BackColor = System.Drawing.SystemColors.ControlText;
            manualPairingToolTip.ForeColor = System.Drawing.SystemColors.InactiveBorder;
            manualPairingToolTip.InitialDelay = 500;
            manualPairingToolTip.IsBalloon = true;
            manualPairingToolTip.ReshowDelay = 100;
            // 
            // PairingForm
            // 
            AcceptButton = btnContinue;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(496, 592);
            Controls.Add(pictInfoIcon);
            Controls.Add(lnklblNeedHelp);
            Controls.Add(btnCopyManualCode);
            Controls.Add(txtManualCode);
            Controls.Add(lblTroubleScanning);
            Controls.Add(btnContinue);
            Controls.Add(btnCancel);
            Controls.Add(protectInfo);
            Controls.Add(imgBarCode);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PairingForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Shown += PairingForm_Shown;
            KeyDown += PairingForm_KeyDown;
            ((System.ComponentModel.ISupportInitialize)imgBarCode).EndInit();
            ((System.ComponentModel.ISupportInitialize)protectInfo).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictInfoIcon).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion
        public System.Drawing.Image Image { get; set; }
        public string Id { get; set; }
        public Eldetec.MultiFactorAuthentication.Totp.Enum.PairResult Result { get; set; }
        private System.Windows.Forms.PictureBox imgBarCode;
        private System.Windows.Forms.PictureBox protectInfo;
        private System.Windows.Forms.ToolTip pairingToolTip;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnContinue;
        private System.Windows.Forms.Label lblTroubleScanning;
        private System.Windows.Forms.TextBox txtManualCode;
        private System.Windows.Forms.Button btnCopyManualCode;
        private System.Windows.Forms.LinkLabel lnklblNeedHelp;
        private System.Windows.Forms.PictureBox pictInfoIcon;
        private System.Windows.Forms.ToolTip manualPairingToolTip;
    }
}
