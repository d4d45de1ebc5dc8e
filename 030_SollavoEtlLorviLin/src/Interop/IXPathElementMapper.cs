/*
 * Resolves an XPath and value to one reject detail or a collection of them; one overload also
 * takes a module name and efile kind. Each decorated efile argument defaults to an empty string.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Etl.LorviLin.Interop
{
    [Guid("1514adf6-7cb0-4561-9fbb-b75c0467149b")]
    [ComVisible(true)]
    public interface IXPathElementMapper
    {
        ILorviLinRejectDetail GetElementReference(string xPath, string value, string decoratedEfile = "");
        ILorviLinRejectDetailCollection GetElementReferences(string xPath, string value, string efileDecoratedData = "");
        ILorviLinRejectDetailCollection GetElementReferences(string moduleName, string efileKind, string xPath, string value, string efileDecoratedData = "");
    }
}
