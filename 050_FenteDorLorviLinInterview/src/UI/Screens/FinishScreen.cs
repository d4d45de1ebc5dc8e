using System.Drawing;
using System.Windows.Forms;

namespace FenteDor.LorviLin.Interview.UI.Screens
{
    /// <summary>The wizard's last screen: its Finish button writes the interview into the return.</summary>
    public class FinishScreen : TitleInterviewPanel
    {
        public const string SCREEN_KEY = "FINISH_SCREEN";

        public FinishScreen()
        {
            Title = MainForm_msg.FINISH_SCREEN;
            dataPanel.Controls.Add(new Label { Text = MainForm_msg.FINISH_LABEL_TEXT, Location = new Point(3, 30), Size = new Size(440, 40) });
            btnNext.Text = "Finish";
        }
    }
}
