/*
 * Target contract: a named output with options, binding names, a settable processor factory and
 * named serialization formats. CanSerializeData tests a data set, and SerializeData writes it in a
 * chosen format and returns a result.
 */
using System.Collections.Generic;
using Sollavo.Etl.Processing;

namespace Sollavo.Etl
{
    public interface IEtlTarget
    {
        string Name { get; }

        Options Options { get; }

        IList<string> BindingNames { get; }

        IDataElementProcessorFactory ProcessorFactory { get; set; }

        IEnumerable<ISerializationFormat> Formats { get; }

        ISerializationFormat GetFormat(string name);

        void RegisterFormat(ISerializationFormat format);

        bool CanSerializeData(IDataElementSet data);

        ISerializationResult SerializeData(IEtlSession session, ISerializationFormat format, IDataElementSet data, Options options);
    }
}
