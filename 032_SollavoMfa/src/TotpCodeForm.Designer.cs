namespace Sollavo.Mfa
{
    partial class TotpCodeForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TotpCodeForm));
            txtCode = new System.Windows.Forms.TextBox();
            pictureBox2 = new System.Windows.Forms.PictureBox();
            btnClose3 = new System.Windows.Forms.PictureBox();
            btnContinue3 = new System.Windows.Forms.PictureBox();
            picBoxSecureCode = new System.Windows.Forms.PictureBox();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            tooltipSecureCode = new System.Windows.Forms.ToolTip(components);
            btnCancel = new System.Windows.Forms.Button();
            btnVerify = new System.Windows.Forms.Button();
            lblErrorMsg = new System.Windows.Forms.Label();
            chkRememberMe = new System.Windows.Forms.CheckBox();
            toolTipRememberMe = new System.Windows.Forms.ToolTip(components);
            ((System.ComponentModel.ISupportInitialize)pictureBox2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)btnClose3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)btnContinue3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picBoxSecureCode).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // 
            // txtCode
            // 
            txtCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            txtCode.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            txtCode.Location = new System.Drawing.Point(131, 151);
            txtCode.MaxLength = 6;
            txtCode.Name = "txtCode";
            txtCode.Size = new System.Drawing.Size(260, 35);
            txtCode.TabIndex = 3;
            txtCode.TextChanged += txtCode_TextChanged;
            txtCode.KeyPress += txtCode_KeyPress;
            // 
            // pictureBox2
            // 
            pictureBox2.Image = (System.Drawing.Image)resources.GetObject("pictureBox2.Image");
            pictureBox2.Location = new System.Drawing.Point(131, 122);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new System.Drawing.Size(89, 23);
            pictureBox2.TabIndex = 5;
            pictureBox2.TabStop = false;
            // 
            // btnClose3
            // 
            btnClose3.Location = new System.Drawing.Point(0, 0);
            btnClose3.Name = "btnClose3";
            btnClose3.Size = new System.Drawing.Size(100, 50);
            btnClose3.TabIndex = 13;
            btnClose3.TabStop = false;
            // 
            // btnContinue3
            // 
            btnContinue3.Location = new System.Drawing.Point(0, 0);
            btnContinue3.Name = "btnContinue3";
            btnContinue3.Size = new System.Drawing.Size(100, 50);
            btnContinue3.TabIndex = 12;
            btnContinue3.TabStop = false;
            // 
            // picBoxSecureCode
            // 
            picBoxSecureCode.Image = (System.Drawing.Image)resources.GetObject("picBoxSecureCode.Image");
            picBoxSecureCode.Location = new System.Drawing.Point(-40, 0);
            picBoxSecureCode.Name = "picBoxSecureCode";
            picBoxSecureCode.Size = new System.Drawing.Size(596, 116);
            picBoxSecureCode.TabIndex = 8;
            picBoxSecureCode.TabStop = false;
            // 
            // pictureBox1
            // 
            pictureBox1.Image = (System.Drawing.Image)resources.GetObject("pictureBox1.Image");
            pictureBox1.Location = new System.Drawing.Point(131, 209);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(262, 23);
            pictureBox1.TabIndex = 9;
            pictureBox1.TabStop = false;
            // 
            // tooltipSecureCode
            // 
            tooltipSecureCode.AutoPopDelay = 15000;
            tooltipSecureCode.BackColor = System.Drawing.SystemColors.ControlText;
            tooltipSecureCode.ForeColor = System.Drawing.SystemColors.InactiveBorder;
            tooltipSecureCode.InitialDelay = 500;
            tooltipSecureCode.IsBalloon = true;
            tooltipSecureCode.ReshowDelay = 100;
            // 
            // btnCancel
            // 
            btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Highlight;
            btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnCancel.Location = new System.Drawing.Point(250, 248);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(137, 50);
            btnCancel.TabIndex = 10;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            // 
            // btnVerify
            // 
            btnVerify.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Highlight;
            btnVerify.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnVerify.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnVerify.ForeColor = System.Drawing.SystemColors.ControlText;
            btnVerify.Location = new System.Drawing.Point(393, 248);
            btnVerify.Name = "btnVerify";
            btnVerify.Size = new System.Drawing.Size(137, 50);
            btnVerify.TabIndex = 11;
            btnVerify.Text = "Verify";
            btnVerify.UseVisualStyleBackColor = true;
            btnVerify.Click += btnVerify_Click;
            // 
            // lblErrorMsg
            // 
            lblErrorMsg.AutoSize = true;
            lblErrorMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lblErrorMsg.ForeColor = System.Drawing.Color.Red;
            lblErrorMsg.Location = new System.Drawing.Point(137, 189);
            lblErrorMsg.Name = "lblErrorMsg";
            lblErrorMsg.Size = new System.Drawing.Size(172, 17);
            lblErrorMsg.TabIndex = 14;
            lblErrorMsg.Text = "Please enter a valid code.";
            // 
            // chkRememberMe
            // 
            chkRememberMe.AutoSize = true;
            chkRememberMe.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            chkRememberMe.Location = new System.Drawing.Point(12, 277);
            chkRememberMe.Name = "chkRememberMe";
            chkRememberMe.Size = new System.Drawing.Size(119, 21);
            chkRememberMe.TabIndex = 15;
            chkRememberMe.Text = "Remember Me";
            chkRememberMe.UseVisualStyleBackColor = true;
            // 
            // toolTipRememberMe
            // 
            toolTipRememberMe.AutoPopDelay = 15000;
            toolTipRememberMe.BackColor = System.Drawing.SystemColors.ControlText;
            toolTipRememberMe.ForeColor = System.Drawing.SystemColors.InactiveBorder;
            toolTipRememberMe.InitialDelay = 500;
            toolTipRememberMe.IsBalloon = true;
            toolTipRememberMe.ReshowDelay = 100;
            // 
            // TotpCodeForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(542, 311);
            Controls.Add(chkRememberMe);
            Controls.Add(lblErrorMsg);
            Controls.Add(btnVerify);
            Controls.Add(btnCancel);
            Controls.Add(pictureBox1);
            Controls.Add(picBoxSecureCode);
            Controls.Add(btnContinue3);
            Controls.Add(btnClose3);
            Controls.Add(pictureBox2);
            Controls.Add(txtCode);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TotpCodeForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)pictureBox2).EndInit();
            ((System.ComponentModel.ISupportInitialize)btnClose3).EndInit();
            ((System.ComponentModel.ISupportInitialize)btnContinue3).EndInit();
            ((System.ComponentModel.ISupportInitialize)picBoxSecureCode).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
        private string _code;
        private bool _rememberMe;

        public string Code
        {
            get
            {
                return _code;
            }
            set
            {
                _code = value;
            }
        }

        public bool RememberMe
        {
            get
            {
                return _rememberMe;
            }
        }

        private System.Windows.Forms.TextBox txtCode;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox btnClose3;
        private System.Windows.Forms.PictureBox btnContinue3;
        private System.Windows.Forms.PictureBox picBoxSecureCode;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolTip tooltipSecureCode;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnVerify;
        private System.Windows.Forms.Label lblErrorMsg;
        private System.Windows.Forms.CheckBox chkRememberMe;
        private System.Windows.Forms.ToolTip toolTipRememberMe;
    }
}
