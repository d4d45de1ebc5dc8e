/*
 * List of PrintSet objects; its only addition is the XmlRoot name PrintSetList, used when it is
 * the serialized root.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDor.Taxes.Printing
{
    [Serializable()]
    [XmlRoot("PrintSetList")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1010:CollectionsShouldImplementGenericInterface")]
    public class PrintSetList : List<PrintSet>
    {
        public PrintSetList() { }
    }
}
