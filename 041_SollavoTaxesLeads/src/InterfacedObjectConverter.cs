using Newtonsoft.Json.Linq;
using System;

namespace Sollavo.Taxes.Leads
{
    internal class InterfacedObjectConverter<I, T> : Newtonsoft.Json.JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(I);
        }

        public override bool CanWrite => false;

        public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, Newtonsoft.Json.JsonSerializer serializer)
        {
            throw new InvalidOperationException("Use default serialization.");
        }

        public override bool CanRead => true;

        /// <summary>
        /// Loads the whole object into a JObject, creates T with its public parameterless
        /// constructor, then lets the serializer populate it, so its settings and converters still
        /// apply to T's members.
        /// </summary>
        public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object existingValue, Newtonsoft.Json.JsonSerializer serializer)
        {
            var jObject = JObject.Load(reader);
            var target = Activator.CreateInstance(typeof(T));
            serializer.Populate(jObject.CreateReader(), target);
            return target;
        }
    }
}
