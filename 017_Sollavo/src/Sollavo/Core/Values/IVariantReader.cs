/*
 * Describes reading one Variant at a time, or reading all remaining Variants as a sequence.
 */
using System.Collections.Generic;

namespace Sollavo.Core.Values
{
    public interface IVariantReader
    {
        Variant Read();
        IEnumerable<Variant> ReadAll();
    }
}
