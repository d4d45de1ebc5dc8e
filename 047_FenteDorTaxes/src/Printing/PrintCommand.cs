using System;

namespace FenteDor.Taxes.Printing
{
    /// <summary>
    /// Defines an action on the print queue.
    /// <see cref="PrintCommandType"/> for documentation of intended response to each 
    /// </summary>
    [Serializable()]
    public class PrintCommand
    {
        /// <summary>
        /// Written as XML attributes. XmlSerializer builds instances through the parameterless
        /// constructor, which starts as None with an empty filter and one copy.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public PrintCommandType CommandType { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public string Filter { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public int Copies { get; set; }

        /// <summary>
        /// When true, the form is added even if it was not evaluated as valid, as
        /// PrintSet.PrintAlways does.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public bool IgnoreFormStatus { get; set; }

        #region constructors
        /// <summary>
        /// Ctor with params
        /// </summary>
        /// <param name="commandAction"></param>
        /// <param name="filter"></param>
        /// <param name="copies"></param>
        /// <param name="ignoreFormStatus"></param>
        public PrintCommand(PrintCommandType commandAction, string filter, int copies, bool ignoreFormStatus)
        {
            // Copies is stored as given; zero or negative values are not rejected.
            CommandType = commandAction;
            Filter = filter;
            Copies = copies;
            IgnoreFormStatus = ignoreFormStatus;
        }

        /// <summary>
        /// Ctor with params
        /// </summary>
        /// <param name="commandAction"></param>
        /// <param name="filter"></param>
        public PrintCommand(PrintCommandType commandAction, string filter)
            : this(commandAction, filter, 1, false) { }

        /// <summary>
        /// Default Ctor
        /// </summary>
        public PrintCommand()
            : this(PrintCommandType.None, string.Empty, 1, false) { }
        #endregion

    }
}
