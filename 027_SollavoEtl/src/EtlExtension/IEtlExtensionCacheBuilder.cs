/*
 * Declares SatisfyImports, which takes the session whose imports are to be filled.
 */
namespace Sollavo.Etl.EtlExtension
{
    public interface IEtlExtensionCacheBuilder
    {
        void SatisfyImports(IEtlSession session);
    }
}
