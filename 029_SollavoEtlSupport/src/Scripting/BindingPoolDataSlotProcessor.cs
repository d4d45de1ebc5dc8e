/*
 * Rewrites a binding pool so that each binding's destination points at the data slot with the same
 * Id, taken from the slot pool stored under the schema name. A missing or empty slot pool is
 * logged and returned as a failure. Duplicate slot Ids are written into the ExportResult's
 * messages and also fail. Otherwise a new pool with the same name is returned.
 */
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core;
using Sollavo.Core.Diagnostics;
using Sollavo.Etl.Storage;

namespace Sollavo.Etl.Support.Scripting
{
    public class BindingPoolDataSlotProcessor
    {
        private static readonly ILog Log = LogFactory.GetCurrentClassLogger();
        private readonly IItemRepository<string, IDataSlotPool> _dataSlotRepo;

        public BindingPoolDataSlotProcessor(IItemRepository<string, IDataSlotPool> dataSlotRepo)
        {
            _dataSlotRepo = dataSlotRepo;
        }

        public Result<IBindingPool> Process(
            ExportResult item,
            IBindingPool bindingPool,
            string schemaName)
        {
            var slots = _dataSlotRepo.GetItem(schemaName);
            if (slots == null)
            {
                var error = string.Format("Unable to find a Schemea SlotRepository for {0}.", schemaName);
                Log.Error(error);
                return Result.Failure<IBindingPool>(error);

            }

            if (!slots.Items.Any())
            {
                var error = string.Format("Schemea SlotRepository for {0} found but it is empty.", schemaName);
                Log.Error(error);
                return Result.Failure<IBindingPool>(error);
            }

            // Slots are grouped by Id, and any Id seen more than once stops the run, because the
            // ToDictionary lookup below needs unique keys and would throw otherwise.
            var dupes = slots.Items
                        .GroupBy(i => i.Id)
                        .Where(g => g.Count() > 1);
            if (dupes.Any())
            {
                var count = dupes.Count();

                item.Messages.Add(string.Format("Multiple mappings found in the Source Template:{0}", slots.Name));

                // At most ten duplicate Ids are listed: with 13 duplicates the messages are the
                // header line, ten Ids, and a line saying 3 more.
                foreach (var d in dupes.Take(10))
                {
                    item.Messages.Add(string.Format("  {0}", d.Key));
                }

                if (count > 10)
                {
                    item.Messages.Add(string.Format("  ...Plus {0} more duplicate records....", count - 10));
                }

                return Result.Failure<IBindingPool>("Duplicate DataSlots");
            }

            var pathAsLookup = slots.Items.ToDictionary(ds => ds.Id, ds => ds);
            var resolved = new BindingPool(bindingPool.Name);

            foreach (var binding in bindingPool.Items)
            {
                // A destination Id with no matching slot keeps the binding's original destination,
                // so unmatched bindings are carried over instead of failing the run.
                var bindIdResult = pathAsLookup.TryFind(binding.Destination.Id);
                var di = bindIdResult.IsSuccess ? bindIdResult.Value : binding.Destination;
                resolved.Add(new Binding(binding.Source, di, null, null));
            }

            return Result.Success<IBindingPool>(resolved);
        }
    }
}
