using Sollavo.Etl.Storage;

namespace Sollavo.Etl.LorviLin.Internal.Configuration
{
    /// <summary>
    /// Created to make the Xml configuration reader extensible.
    /// </summary>
    public class ModuleMap : DictionaryItemRepository<string, ModuleMapEntry>
    {
    }
}
