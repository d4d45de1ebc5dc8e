/*
 * Collects custom slot factories from a PreProcessorSlotFactoryCache filled by SatisfyImports, and
 * keeps only those whose metadata names this session target. Each is registered under every
 * factory name in its metadata. GetFactory then matches a destination slot to a factory by id
 * prefix, and GetFactories hands all of them to post-processing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Etl.Processing
{
    public class MefSlotFactoryCache : ISlotFactoryCache
    {
        private PreProcessorSlotFactoryCache slotFactoryExtensionCache;
        private readonly string _targetName;
        private readonly Dictionary<string, CustomSlotFactoryBase> _customSlotFactory = new Dictionary<string, CustomSlotFactoryBase>();

        public MefSlotFactoryCache(string targetName, IEtlSession session)
        {
            _targetName = targetName;

            AddExtendedSlotFactories(session);
        }

        private void AddExtendedSlotFactories(IEtlSession session)
        {
            slotFactoryExtensionCache = new PreProcessorSlotFactoryCache();
            slotFactoryExtensionCache.SatisfyImports(session);

            // No imports, or an empty list, leaves the dictionary empty, so GetFactory returns
            // null for every slot.
            if (slotFactoryExtensionCache.CustomSlotFactories == null)
            {
                return;
            }

            if (!slotFactoryExtensionCache.CustomSlotFactories.Any())
            {
                return;
            }

            foreach (var item in slotFactoryExtensionCache.CustomSlotFactories)
            {
                // The target name is matched with Contains on SessionTargetId.
                if (item.Metadata.SessionTargetId.Contains(_targetName))
                {
                    foreach(string factoryItem in item.Metadata.FactoryNameId)
                    {
                        // A name that is already taken is replaced only when the new factory has
                        // the same type name. Otherwise UpdateSlotFactories returns false, and the
                        // Add below throws for the duplicate key.
                        if (_customSlotFactory.ContainsKey(factoryItem)
                            && UpdateSlotFactories(factoryItem, item.Value as CustomSlotFactoryBase))
                        {
                            continue;
                        }

                        _customSlotFactory.Add(factoryItem, item.Value as CustomSlotFactoryBase);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true after swapping in the new factory under the same name. Types are compared
        /// by simple Name, not by full type.
        /// </summary>
        private bool UpdateSlotFactories(string slotFactoryName, ISlotFactory slotFactory)
        {
            CustomSlotFactoryBase foundSlotFactory = null;
            if (_customSlotFactory.TryGetValue(slotFactoryName, out foundSlotFactory)
                    && foundSlotFactory.GetType().Name.Equals(slotFactory.GetType().Name))
            {
                if (!_customSlotFactory.Remove(slotFactoryName))
                {
                    throw new EtlException($"Error occured while trying to remove slot factory {slotFactoryName}");
                }

                _customSlotFactory.Add(slotFactoryName, slotFactory as CustomSlotFactoryBase);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the first registered name, in dictionary enumeration order, that is a prefix of
        /// destSlot.Id, or null if none match.
        /// </summary>
        public ISlotFactory GetFactory(DataSlot destSlot)
        {
            foreach(KeyValuePair<string, CustomSlotFactoryBase> slotFactoryKvp in _customSlotFactory.Where((slotFactoryKvp) =>
                destSlot.Id.StartsWith(slotFactoryKvp.Key)))
            {
                return slotFactoryKvp.Value;
            }

            return null;
        }
        
        public IEnumerable<ISlotFactory> GetFactories()
        {
            return _customSlotFactory.Values;
        }
    }
}
