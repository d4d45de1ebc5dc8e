/*
 * Configuration contract giving the field entries to use, a URL and an XML document.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Sollavo.Taxes.BankProducts.Xr.XRProcessor
{
    public interface IXRConfig
    {
        IList<XRConfigFieldEntry> Entries { get; }
        string URL { get; }
        XDocument xDocument { get; }
    }
}
