/*
 * Builds destination slots from a binding, its element and a sequence number, optionally using a
 * parent factory; the cache finds the factory for each destination slot.
 */
using System;
using System.Collections.Generic;

namespace Sollavo.Etl.Processing
{
    public interface ISlotFactory
    {
        DataSlot CreateSlot(DataSlot destSlot, Tuple<Binding,IDataElement> data, int sequence, ISlotFactory parentFactory = null);

        void DoPostProcessing(DataSlotMappingNodeBuilder builder);
    }

    public interface ISlotFactoryCache
    {
        ISlotFactory GetFactory(DataSlot destSlot);

        IEnumerable<ISlotFactory> GetFactories();
    }
}
