/*
 * Binds the generic raw-variant conversion of uniform ids to CalcValue, both as a plain conversion
 * and for writing an id to a CalcValue stream writer as a single value.
 */
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.DataModel.Serialization;

namespace Sollavo.Core.UniformId
{
    public static class RawUniformIdExtensions
    {
        /// <summary>
        /// The id as one raw value (see UniformIdExtensions.ToRawVariant).
        /// </summary>
        public static CalcValue ToRawVariant(this IUniformId id)
        {
            return id.ToRawVariant<CalcValue>();
        }

        public static void Write(this IStreamWriter<CalcValue> writer, IUniformId id)
        {
            writer.Write(id.ToRawVariant());
        }
    }
}
