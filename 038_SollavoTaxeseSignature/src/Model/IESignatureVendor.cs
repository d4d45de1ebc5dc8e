/*
 * Plain interface, not marked for COM, exposing only a read-only vendor name.
 */
using System;

namespace Sollavo.Taxes.eSignature.Model
{
    public interface IESignatureVendor
    {
        String Name { get; }
    }
}
