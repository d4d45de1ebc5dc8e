/*
 * Bundles one row's picture box, label, two text boxes, masked text box and a string, so the row's
 * controls travel together as one object with no logic of its own.
 */
using System.Windows.Forms;

namespace FenteDor.LorviLin.Interview.UI.Screens
{
    /// <summary>The controls of one row of the income list.</summary>
    public class IncomeControls
    {
        public PictureBox PbDelete { get; set; }
        public string PbDeleteIncomeAccessibleName { get; set; }
        public Label LblDescriptionType { get; set; }
        public TextBox TxtAmount { get; set; }
        public TextBox TxtTax { get; set; }
        public MaskedTextBox TxtTaxId { get; set; }
    }
}
