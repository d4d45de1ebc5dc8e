/*
 * Dual COM contract that turns a state's submission type text into the SubmissionCategoryType enum
 * from the Proxy namespace.
 */
using System;
using System.Runtime.InteropServices;
using Sollavo.Taxes.ElectronicFiling.Proxy;

namespace Sollavo.Taxes.ElectronicFiling
{
    [ComVisible(true)]
    [Guid("D1DCF902-D84B-47DD-A08B-032D1B292322")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IStateSubmissionCategoryParser
    {
        SubmissionCategoryType ParseStateSubmissionType(string aTypeString);
    }
}
