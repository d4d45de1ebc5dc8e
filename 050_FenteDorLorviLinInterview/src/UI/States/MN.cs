/*
 * Minnesota interview screen that asks whether to file the return electronically and round-trips
 * the answer through an MNLogic bean. Assigning Data stores the bean and checks the Yes or No
 * radio button. Reading Data discards the stored bean and builds a new one from the Yes button.
 * The constructor's InitializeComponent call resizes and places controls inherited from
 * TitleInterviewPanel and adds the question group.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.Logic.States;
using FenteDor.LorviLin.Interview.UI.Screens;

namespace FenteDor.LorviLin.Interview.UI.States
{
    public class MN : TitleInterviewPanel
    {
        #region - CONSTANTS -
        #region - PUBLIC -
        /// <summary>
        /// Also assigned to the control's Name in InitializeComponent.
        /// </summary>
        public const string SCREEN_KEY = "MN";
        #endregion
        #endregion

        #region - CLASS FIELDS -
        #region - PRIVATE -
        private MNLogic data;
        private IContainer components;
        private GroupBox group;
        private RadioButton rbEFileNo;
        private RadioButton rbEFileYes;
        private Label lblEFile;
        #endregion
        #endregion

        #region - CONSTRUCTOR -
        public MN()
        {
            InitializeComponent();
        }
        #endregion

        #region - OVERRIDES -
        #region - PUBLIC -
        public override XMLBean Data
        {
            set
            {
                data = (MNLogic)value;

                // Checking one button is enough: both sit in the same GroupBox, so the other is
                // cleared automatically.
                if (data.EFile)
                    rbEFileYes.Checked = true;
                else
                    rbEFileNo.Checked = true;
            }
            get
            {
                // A fresh bean is built on every read; if neither button was ever checked, EFile
                // comes out false.
                data = new MNLogic();
                data.EFile = rbEFileYes.Checked;

                return data;
            }
        }
        #endregion

        #region - PROTECTED -
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }
        #endregion
        #endregion

        #region - DESIGNER -
        private void InitializeComponent()
        {
            group = new GroupBox();
            rbEFileNo = new RadioButton();
            rbEFileYes = new RadioButton();
            lblEFile = new Label();
            dataPanel.SuspendLayout();
            panelContents.SuspendLayout();
            group.SuspendLayout();
            SuspendLayout();

            lblTitle.Size = new Size(180, 18);
            lblTitle.Text = "Minnesota State Interview:";

            btnNext.Location = new Point(96, 164);

            dataPanel.AutoSize = false;
            dataPanel.Controls.Add(group);
            dataPanel.Size = new Size(466, 140);
            dataPanel.Controls.SetChildIndex(group, 0);
            dataPanel.Controls.SetChildIndex(lblTitle, 0);

            btnPrevious.Location = new Point(15, 164);

            panelContents.AutoSize = false;
            panelContents.Size = new Size(472, 145);

            group.Controls.Add(rbEFileNo);
            group.Controls.Add(rbEFileYes);
            group.Controls.Add(lblEFile);
            group.Location = new Point(27, 50);
            group.Name = "group";
            group.Size = new Size(411, 66);
            group.TabIndex = 0;
            group.TabStop = false;

            rbEFileNo.AutoSize = true;
            rbEFileNo.Location = new Point(350, 27);
            rbEFileNo.Name = "rbEFileNo";
            rbEFileNo.Size = new Size(44, 21);
            rbEFileNo.TabIndex = 1;
            rbEFileNo.TabStop = true;
            rbEFileNo.Text = "No";
            rbEFileNo.UseVisualStyleBackColor = true;

            rbEFileYes.AutoSize = true;
            rbEFileYes.Location = new Point(298, 27);
            rbEFileYes.Name = "rbEFileYes";
            rbEFileYes.Size = new Size(50, 21);
            rbEFileYes.TabIndex = 0;
            rbEFileYes.TabStop = true;
            rbEFileYes.Text = "Yes";
            rbEFileYes.UseVisualStyleBackColor = true;

            lblEFile.AutoSize = true;
            lblEFile.Location = new Point(6, 28);
            lblEFile.Name = "lblEFile";
            lblEFile.Size = new Size(286, 17);
            lblEFile.TabIndex = 0;
            lblEFile.Text = "Do you want to electronically file this return?";

            AutoScaleDimensions = new SizeF(6F, 13F);
            Name = SCREEN_KEY;
            Size = new Size(502, 197);
            Title = "Minnesota State Interview:";

            dataPanel.ResumeLayout(false);
            dataPanel.PerformLayout();
            panelContents.ResumeLayout(false);
            group.ResumeLayout(false);
            group.PerformLayout();
            ResumeLayout(false);
        }
        #endregion
    }
}
