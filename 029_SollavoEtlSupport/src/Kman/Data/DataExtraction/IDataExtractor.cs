/*
 * Contract for turning one loaded form XML document into entry binding records.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Sollavo.Etl.Support.Kman.Data.DataExtraction
{
    public interface IDataExtractor
    {
        IEnumerable<EntryBindingInformation> Extract(XDocument doc);
    }
}
