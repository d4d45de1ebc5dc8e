/*
 * Turns a provider's data supply into indented JSON. One path writes it to the provider's FileName
 * with fixed serializer settings. The other returns a string and leaves contract choices to the
 * caller's resolver. The async methods run the matching synchronous method on a thread-pool
 * thread.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Sollavo.Taxes.Leads
{
    [ComVisible(true)]
    [Guid("438C8B11-0C44-43C7-8F3F-0308B8174499")]
    [ClassInterface(ClassInterfaceType.None)]
    public class TwLeadsProducer : ITwLeadsProducer
    {
        public void Produce(ILeadsDataProvider dataProvider)
        {
            var serializer = new JsonSerializer
            {
                Formatting = Formatting.Indented
            };

            // Dates become JavaScript Date calls. Null members are left out, and so are default
            // values such as a taxProduct or TaxProductYear of 0.
            serializer.Converters.Add(new JavaScriptDateTimeConverter());
            serializer.NullValueHandling = NullValueHandling.Ignore;
            serializer.DefaultValueHandling = DefaultValueHandling.Ignore;

            // The file is created or overwritten before GetData runs, so an empty FileName fails
            // here, in the StreamWriter constructor.
            using (var sw = new StreamWriter(dataProvider.FileName))
            using (var writer = new JsonTextWriter(sw))
            {
                serializer.Serialize(writer, dataProvider.GetData());
            }
        }

        public async Task ProduceAsAsync(ILeadsDataProvider dataProvider)
        {
            // Any exception from Produce surfaces when the returned task is awaited.
            await Task.Run(() => Produce(dataProvider));
        }

        /// <summary>
        /// Only the resolver is configured here, so nulls and default values are kept. Dates use
        /// the library's default format unless the resolver, for example TwLeadsContractResolver,
        /// changes it.
        /// </summary>
        public string Produce(ILeadsDataProvider dataProvider, IContractResolver contractResolver)
        {
            var settings = new JsonSerializerSettings
            {
                ContractResolver = contractResolver,
            };
            
            return JsonConvert.SerializeObject(dataProvider.GetData(), Formatting.Indented, settings);
        }

        public async Task<string> ProduceAsAsync(ILeadsDataProvider dataProvider, IContractResolver contractResolver)
        {
            return await Task.Run(() => Produce(dataProvider, contractResolver));
        }
    }
}
