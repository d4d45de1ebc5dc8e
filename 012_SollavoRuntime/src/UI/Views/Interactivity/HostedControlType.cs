/*
 * Kinds of hosted control: default, text box, button, list box, check box and combo box.
 */
namespace Sollavo.Runtime.UI.Views.Interactivity
{
    public enum HostedControlType
    {
        Default,
        TextBox,
        Button,
        ListBox,
        CheckBox,
        ComboBox
    }
}
