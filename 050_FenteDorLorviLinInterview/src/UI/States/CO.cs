/*
 * Binds the Colorado screen's e-file Yes/No radio pair to a COLogic bean, which is read and
 * written through the Data property.
 */
using System;
using System.Windows.Forms;
using FenteDor.LorviLin.Interview.UI.Screens;
using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.Logic.States;

namespace FenteDor.LorviLin.Interview.UI.States
{
    public partial class CO : TitleInterviewPanel
    {
        public const String SCREEN_KEY = "CO";
        private COLogic data;

        public CO() : base()
        {
            InitializeComponent();
        }
        
        public override XMLBean Data
        {

            get
            {
                // Each read replaces the held bean with a new one, and only the Yes button is
                // checked to fill it.
                data = new COLogic();
                data.DoYouWantToEfile = rdoBtnEfile_Yes.Checked;
                return data;
            }
            set
            {
                data = (COLogic)value;

                rdoBtnEfile_Yes.Checked = data.DoYouWantToEfile;
                // Setting Yes to false does not check No, so both buttons are set explicitly.
                rdoBtnEfile_No.Checked = !data.DoYouWantToEfile;

            }
        }
    }
}
