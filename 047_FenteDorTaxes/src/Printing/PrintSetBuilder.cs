namespace FenteDor.Taxes.Printing
{
    /// <summary>
    /// A builder class to streamline the setup of a <see cref="PrintSet"/>.
    /// </summary>
    public class PrintSetBuilder
    {
        /// <summary>
        /// Each call appends one command in call order. The property returns this same instance, so
        /// commands added after reading it still show up there.
        /// </summary>
        PrintSet printSet = new PrintSet();

        /// <summary>
        /// Gets the configured <see cref="PrintSet"/>.
        /// </summary>
        public PrintSet PrintSet
        {
            get { return this.printSet; }
        }

        /// <summary>
        /// Adds a form action to process the supplied form the supplied number of copies.
        /// </summary>
        /// <param name="formName"></param>
        /// <param name="copies"></param>
        /// <param name="ignoreFormStatus"></param>
        public void AddForm(string formName, int copies, bool ignoreFormStatus)
        {
            // Unlike the PrintSet helpers, the caller chooses both copies and ignoreFormStatus
            // here.
            printSet.Commands.Add(new PrintCommand(PrintCommandType.AddForm, formName, copies, ignoreFormStatus));
        }

        /// <summary>
        /// Adds a form action to process the form patterns.
        /// </summary>
        /// <param name="regExFilter"></param>
        /// <param name="copies"></param>
        /// <param name="ignoreFormStatus"></param>
        public void AddForms(string regExFilter, int copies, bool ignoreFormStatus)
        {
            printSet.Commands.Add(new PrintCommand(PrintCommandType.AddForms, regExFilter, copies, ignoreFormStatus));
        }

        /// <summary>
        /// Adds a form action to remove the supplied form.
        /// </summary>
        /// <param name="formName"></param>
        public void RemoveForm(string formName)
        {
            // Remove commands get one copy and respect form status, through the two-argument
            // PrintCommand constructor.
            printSet.Commands.Add(new PrintCommand(PrintCommandType.RemoveForm, formName));
        }

        /// <summary>
        /// Adds a form action to remove the legacy filters.
        /// </summary>
        /// <param name="regExFilter"></param>
        public void RemoveForms(string regExFilter)
        {
            printSet.Commands.Add(new PrintCommand(PrintCommandType.RemoveForms, regExFilter));
        }

        /// <summary>
        /// Moves forms that match the supplied filter to the end of the queue so those forms will render last.
        /// </summary>
        /// <param name="regExfilter"></param>
        public void MoveFormsToEnd(string regExfilter)
        {
            printSet.Commands.Add(new PrintCommand(PrintCommandType.MoveFormsToEnd, regExfilter));
        }
    }
}
