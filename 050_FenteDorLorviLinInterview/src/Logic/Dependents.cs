/*
 * Reports whether the loaded interview document names any dependent. The parameterless constructor
 * checks the first-name entries for slots A to D under Settings.Default.FormMainSheetPath and sets
 * AnyDependents at the first one that has text. The directory constructor reads nothing, so
 * AnyDependents stays false until it is set.
 */
using System;
using Microsoft.Win32;
using System.Xml.XPath;
using FenteDor.LorviLin.Interview.Properties;

namespace FenteDor.LorviLin.Interview.Logic
{
    public class Dependents : XMLBean
    {
        #region Constants
         
        public const String FILE_NAME = "Dependents.xml";

        #endregion

        #region Constructors

        public Dependents(string pDirectoryName) : base(System.IO.Path.Combine(pDirectoryName, FILE_NAME)) { }

        public Dependents() : base()
        {                        
            if ( InterviewVariables.dataDocument != null )
            {
                char personIdentifier;
                // The loop stops at the first filled slot. With A empty and B filled, only A and B
                // are checked, and C and D are never read.
                for (personIdentifier = 'A'; personIdentifier <= 'D'; personIdentifier++)
                {
                    XPathNodeIterator ndiIter = InterviewVariables.nav.Select(Settings.Default.FormMainSheetPath + "/Entry1ST" + personIdentifier);
                    // With no matching node, the entry counts as empty.
                    if (ndiIter.MoveNext() && ndiIter.Current.Value != "")
                    {
                        this.AnyDependents = true;
                        break;
                    }
                }
            }
        }

        #endregion

        #region Instance Variables

        private Boolean anyDependents;

        #endregion

        #region Properties

        public Boolean AnyDependents
        {
            get
            {
                return anyDependents;
            }
            set
            {
                anyDependents = value;
            }
        }

        #endregion
    }
}
