/*
 * Extends the packed binary writer so that a reference value is written as a Reference type marker
 * followed by the reference as encoded by a UniformIdCache, and returns the total byte count of
 * both parts.
 */
using System.IO;
using Sollavo.Core.IO;
using Sollavo.Core.Values.Proxy.Packing;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Calculation.Values.Services;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.Structure.Forms.Data.Serialization
{
    public class RuntimePackedWriterSupportingReferences : RuntimePackedWriterVisitor
    {
        private readonly UniformIdCache _uniformIdCache;

        public RuntimePackedWriterSupportingReferences(UniformIdCache uniformIdCache)
        {
            _uniformIdCache = uniformIdCache;
        }

        public override int Visit(IBinaryWriter writer, IReference value)
        {
            int bytesWritten = writer.WritePackedValueType(PackedValueType.Reference);
            // The cast requires the IBinaryWriter to be a BinaryWriter; any other implementation
            // throws InvalidCastException here.
            bytesWritten += _uniformIdCache.WriteReferenceToBinaryWriter((BinaryWriter)writer, value);
            return bytesWritten;
        }
    }
}
