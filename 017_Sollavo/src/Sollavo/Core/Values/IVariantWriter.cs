/*
 * Describes writing one Variant or a sequence of Variants, each call returning an Int32 result.
 */
using System;
using System.Collections.Generic;

namespace Sollavo.Core.Values
{
    public interface IVariantWriter
    {
        Int32 Write(Variant value);
        Int32 WriteAll(IEnumerable<Variant> values);
    }
}
