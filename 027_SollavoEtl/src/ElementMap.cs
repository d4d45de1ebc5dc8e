using Sollavo.Core;

namespace Sollavo.Etl
{
    /// <summary>
    /// Maps and XObject element to a slot and occurrence.
    /// 
    /// Used as a mechanism to both map the element to the slot and the first occurrence.
    /// </summary>
    [ReviewDesign( "Replace this with standard ETL mapping mechanics once all atx e-files are at phase 3" )]
    public class ElementMap
    {
        /// <summary>
        /// Both values are kept exactly as passed; no check is made for null or empty strings.
        /// </summary>
        public ElementMap( string form,
                           string occurrence )
        {
            Form = form;
            Occurrence = occurrence;
        }

        public string Form { get; private set; }
        public string Occurrence { get; private set; }
    }
}
