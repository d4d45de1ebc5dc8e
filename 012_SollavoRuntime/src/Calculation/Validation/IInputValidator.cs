namespace Sollavo.Runtime.Calculation.Validation
{
    /// <summary>
    /// Checks the text typed into one cell: keystroke by keystroke (ProcessInput), and the whole
    /// entry when it is committed (ValidateInput).
    /// </summary>
    public interface IInputValidator
    {
        /// <summary>
        /// True when the entry is valid; value is then what the cell is to hold.
        /// </summary>
        bool ValidateInput(string text, out RuntimeValue value);

        /// <summary>
        /// Applies enteredText over the selection of the editor's text. True when the validator
        /// handled the input itself (text and selection are then the result, unchanged when the
        /// input was refused); false lets the editor insert it as usual.
        /// </summary>
        bool ProcessInput(string enteredText, ref string text, ref int selectionStart, ref int selectionLength);
    }
}
