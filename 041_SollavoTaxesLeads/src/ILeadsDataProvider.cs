/*
 * Pairs an output file name with a data supply that a producer later reads back through GetData.
 */
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.Leads
{
    [ComVisible(true)]
    [Guid("22DE812C-9145-4D34-B0B5-5DA43559E66C")]
    public interface ILeadsDataProvider
    {
        string FileName { get;}
        void AddLeadsData(string fileName, ILeadsDataSupply leadsData);
        ILeadsDataSupply GetData();
    }
}
