using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace FenteDor.Taxes.Printing
{
    /// <summary>
    /// Defines a print set.  That is, a given set of directives to produce a job from the supplied packages / documents.
    /// A print set manages its settings through <see cref="PrintCommand"/>.
    /// </summary>
    [Serializable()]
    [XmlRoot("PrintSet")]
    public class PrintSet
    {
        #region Methods

        /// <summary>
        /// Parses a (1)dimensional SysAid user print set specfied as a <see cref="Stream"/>.
        /// </summary>
        /// <param name="stream">A <see cref="Stream"/>.</param>
        /// <returns>a <see cref="PrintSet"/>.</returns>
        public static PrintSet ImportOldUserPrintSet(Stream stream)
        {
            // this XML document structure is proprietary to SysAid
            // it is a one dimentional list containing <rule> elements with two attributes:
            //      filterValue and copies
            // the filter is a regex and we will add it to our filter query with AddFormPattern(filter) 

            PrintSet printSet = new PrintSet();
            XmlDocument xmlSysAidUserPrintSet = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while loading.
            xmlSysAidUserPrintSet.XmlResolver = null;

            xmlSysAidUserPrintSet.Load(stream);

            // XPath positions are 1-based.
            int intItemCount = 1;
            XmlNode node = null;
            do 
            {
                // Selects the nth rule nested under a rule inside printSet. The loop ends at the
                // first index with no node, so any gap in the sequence ends the import.
                node = xmlSysAidUserPrintSet.SelectSingleNode(string.Format("//printSet/rule/rule[{0}]", intItemCount++));

                if (node == null)
                {
                    break;
                }

                // A rule without filterValue throws NullReferenceException below.
                XmlNode filterAttribute = node.SelectSingleNode("@filterValue");
                XmlNode copiesAttribute = node.SelectSingleNode("@copies");  // the @ prefix is attribute

                // regex used by SysAid contain $ and ^ in the value, which we do not want
                // as we are simply adding python script file names without extension
                string filter = filterAttribute.Value.
                    Replace("^", "").
                    Replace("$", "");

                // A missing copies attribute means 1; a non-numeric value throws FormatException.
                int copies = copiesAttribute == null ? 1
                    : Convert.ToInt32(copiesAttribute.Value);

                // Imported rules always respect form status.
                PrintCommand command = new PrintCommand(PrintCommandType.AddForm, filter, copies, false);
                printSet.Commands.Add(command);

            } while (node != null);

            return printSet;
        }

        /// <summary>
        /// Adds a form action to be added to the print job even if they are not valid.
        /// </summary>
        /// <param name="formName">The name of the form to be added.</param>
        public void PrintAlways(string formName)
        {
            // ignoreFormStatus true is the only difference from PrintWhenValid.
            Commands.Add(new PrintCommand(PrintCommandType.AddForm, formName, 1, true));
        }
        
        /// <summary>
        /// Adds a form action to process the supplied form only if it has been evaluated as valid.
        /// </summary>
        /// <param name="formName"></param>
        public void PrintWhenValid(string formName)
        {
            Commands.Add(new PrintCommand(PrintCommandType.AddForm, formName, 1, false));
        }

        /// <summary>
        /// Adds a form action to process the valid form the supplied number of copies.
        /// </summary>
        /// <param name="formName"></param>
        /// <param name="copies"></param>
        public void PrintWhenValid(string formName, int copies)
        {
            Commands.Add(new PrintCommand(PrintCommandType.AddForm, formName, copies, false));
        }

        /// <summary>
        /// Builds the same AddForms command as PrintMatching, with one copy and form status
        /// respected.
        /// </summary>
        public void PrintWhenValidByPattern(string regExPattern)
        {
            Commands.Add(new PrintCommand(PrintCommandType.AddForms, regExPattern));
        }

        /// <summary>
        /// Adds a form action to process the filter to the user print set.
        /// </summary>
        /// <param name="regExPattern"></param>
        public void PrintMatching(string regExPattern)
        {
            Commands.Add(new PrintCommand(PrintCommandType.AddForms, regExPattern));
        }

        /// <summary>
        /// Adds a state and bank form action to process from a supplied pattern to the current print queue.
        /// </summary>
        /// <param name="regExPattern"></param>
        public void PrintMatchingStatesAndBanks(string regExPattern)
        {
            Commands.Add(new PrintCommand(PrintCommandType.AddStateAndBankForms, regExPattern));
        }

        /// <summary>
        /// Adds a form action to remove the form from the user print set.
        /// </summary>
        /// <param name="formName"></param>
        public void Remove(string formName)
        {
            this.commands.Add(new PrintCommand(PrintCommandType.RemoveForm, formName));
        }
        #endregion

        #region Props
        /// <summary>
        /// Created up front because Commands has no setter; XmlSerializer fills this existing list
        /// by calling Add.
        /// </summary>
        private List<PrintCommand> commands = new List<PrintCommand>();

        /// <summary>
        /// The name of this PrintSet.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// A description of this PrintSet.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Indicates whether or not this is the default PrintSet.
        /// </summary>
        public bool IsDefault { get; set; }

        /// <summary>
        /// The collection of builder settings, in the order in which they are to be processed.
        /// </summary>
        [XmlArray("PrintCommandList")]
        public List<PrintCommand> Commands
        {
            get { return this.commands; }
        }
        #endregion
    }
}
