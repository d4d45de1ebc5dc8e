namespace Sollavo.Runtime.UI.Views.Controls
{
    /// <summary>
    /// Used to implement the Formula bar, a place for the user to enter or edit a new or existing formula.
    /// </summary>
    public class FormulaBarTextBox :
        TextBoxWithUiHandler<Sollavo.Runtime.UI.ViewModel.Sheet.DesignTime.FormulaBarViewModel>
    {}
}
