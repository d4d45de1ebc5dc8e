/*
 * Holds the extension cache accessor that sessions expose.
 */
using Sollavo.Etl.EtlExtension;
using System.ComponentModel.Composition.Hosting;

namespace Sollavo.Etl
{
    public interface IEtlSessionExt
    {
        IEtlExtensionCache ExtensionCache { get; }
    }
}
