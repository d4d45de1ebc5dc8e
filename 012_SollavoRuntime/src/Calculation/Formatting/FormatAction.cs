namespace Sollavo.Runtime.Calculation.Formatting
{
    /// <summary>
    /// An action that formatting asks for at one position of the formatted text, such as
    /// "Space:" followed by the character to insert there.
    /// </summary>
    public class FormatAction
    {
        public FormatAction(int index, string action)
        {
            Index = index;
            Action = action;
        }

        public int Index { get; private set; }

        public string Action { get; private set; }
    }
}
