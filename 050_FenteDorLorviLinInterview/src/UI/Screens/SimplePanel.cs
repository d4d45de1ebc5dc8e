using System.Windows.Forms;

namespace FenteDor.LorviLin.Interview.UI.Screens
{
    /// <summary>How the screens report input they do not accept.</summary>
    public static class SimplePanel
    {
        public static void ShowValidationMessage(string message)
        {
            MessageBox.Show(message, Screens_msg.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
