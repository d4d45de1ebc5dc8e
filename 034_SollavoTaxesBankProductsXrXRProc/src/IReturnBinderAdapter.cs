/*
 * Defines the COM-visible contract for reading and writing form entries, each addressed by a form
 * name and an entry name. Callers can test an entry's kind, read it as several types, and set it
 * from a string or an integer; XRPost uses the string setter to store results.
 */
namespace Sollavo.Taxes.BankProducts.Xr.XRProcessor
{
    using System;
    using System.Runtime.InteropServices;

    public enum FieldDataType
    {
        fdtString,
        fdtNumeric,
        fdtLogical
    }

    [ComVisible(true)]
    [Guid("F3952DFF-2B76-4353-A999-DB26CA320255")]
    public enum EntryValueType
    {
        tString,
        tInteger,
        tDouble,
        tBool
    };


    /// <summary>
    /// The fixed Guid is the interface's COM identity, and COM callers bind to its member order, so
    /// changing either breaks already built clients.
    /// </summary>
    [ComVisible(true)]
    [Guid("73605E83-E981-427D-A095-966A8D383DA7")]
    public interface IReturnBinderAdaptor
    {
        bool GetIsEntryValueString(String formName, String entryName);
        bool GetIsEntryValueNumeric(String formName, String entryName);
        bool GetIsEntryValueBoolean(String formName, String entryName);
        String GetFormEntryValueAsString(String formName, String entryName);
        String GetFormEntryValueAsFormattedString(String formName, String entryName);
        Int32 GetFormEntryValueAsInteger(String formName, String entryName);
        Double GetFormEntryValueAsDouble(String formName, String entryName);
        bool GetFormEntryValueAsBoolean(String formName, String entryName);
        EntryValueType GetEntryValueType(String formName, String entryName);
        void SetEntryValueAsString(String formName, String entryName, String value);
        void SetEntryValueAsInteger(String formName, String entryName, Int32 value);

    }
}
