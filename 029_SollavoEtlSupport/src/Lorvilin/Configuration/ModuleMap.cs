/*
 * Keyed store of module map entries, with keys built by ModuleMapEntry.ToKey as the readers add
 * them.
 */
using Sollavo.Etl.Storage;

namespace Sollavo.Etl.Support.Lorvilin.Configuration
{
    public class ModuleMap : DictionaryItemRepository<string, ModuleMapEntry>
    {
    }
}
