/*
 * Print commands for adding, removing and reordering forms; None is the default.
 */
namespace FenteDor.Taxes.Printing
{
    public enum PrintCommandType
    {
        None,
        AddForm,
        AddForms,
        RemoveForm,
        RemoveForms,
        MoveFormsToEnd,
        AddStateAndBankForms
    }
}
