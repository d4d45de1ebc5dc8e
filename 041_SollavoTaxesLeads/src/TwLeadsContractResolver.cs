/*
 * A contract resolver that attaches JavaScriptDateTimeConverter to DateTime and DateTimeOffset
 * values, so they serialize as JavaScript Date constructor calls; every other type keeps its
 * default contract.
 */
using System;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Sollavo.Taxes.Leads
{
    public class TwLeadsContractResolver : DefaultContractResolver
    {
        /// <summary>
        /// Shared instance that can be passed to TwLeadsProducer's string-producing overloads.
        /// </summary>
        public static readonly TwLeadsContractResolver Instance = new TwLeadsContractResolver();

        protected override JsonContract CreateContract(Type objectType)
        {
            var contract = base.CreateContract(objectType);

            if (objectType == typeof(DateTime) || objectType == typeof(DateTimeOffset))
            {
                contract.Converter = new JavaScriptDateTimeConverter();
            }

            return contract;
        }
    }
}
