/*
 * Declares two ways to serialize a provider's data supply: write it to the provider's file, or
 * return it as a string shaped by a given contract resolver, each with a task-based variant.
 */
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Newtonsoft.Json.Serialization;

namespace Sollavo.Taxes.Leads
{
    [ComVisible(true)]
    [Guid("622C4B49-29B3-4EA0-BA32-3A4A24881348")]
    public interface ITwLeadsProducer
    {
        void Produce(ILeadsDataProvider dataProvider);
        Task ProduceAsAsync(ILeadsDataProvider dataProvider);
        string Produce(ILeadsDataProvider dataProvider, IContractResolver contractResolver);
        Task<string> ProduceAsAsync(ILeadsDataProvider dataProvider, IContractResolver contractResolver);
    }
}
