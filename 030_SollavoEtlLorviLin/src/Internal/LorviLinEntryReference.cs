/*
 * Immutable six-part reference to an entry: package, module, form and entry, with copy numbers on
 * the last two. It is built directly or from the first four segments of a DataSlot.
 */
using System.Collections.Generic;
using System.Linq;
using Sollavo.Etl.LorviLin.Interop;

namespace Sollavo.Etl.LorviLin.Internal
{
    public class LorviLinEntryReference : ILorviLinEntryReference
    {
        public LorviLinEntryReference(string package,
            string module,
            string form,
            int formCopy,
            string entry,
            int entryCopy)
        {
            Package = package;
            Module = module;
            Form = form;
            FormCopy = formCopy;
            Entry = entry;
            EntryCopy = entryCopy;
        }

        public string Package { get; private set; }
        public string Module { get; private set; }
        public string Form { get; private set; }
        public int FormCopy { get; private set; }
        public string Entry { get; private set; }
        public int EntryCopy { get; private set; }

        public override string ToString()
        {
            // Example: P, M, F, 1, E, 2 renders as P:M:F[1]:E[2].
            return string.Format("{0}:{1}:{2}[{3}]:{4}[{5}]",
                Package,
                Module,
                Form,
                FormCopy,
                Entry,
                EntryCopy);
        }

        /// <summary>
        /// Infinite stream of empty segments that only pads short slots, so callers must bound it
        /// with Take.
        /// </summary>
        private static IEnumerable<DataSlotSegment> EndlessGenerator()
        {
            while (true)
            {
                yield return DataSlotSegment.Empty;
            }

            // ReSharper disable once IteratorNeverReturns
        }

        public static ILorviLinEntryReference From(DataSlot slot)
        {
            // Padding followed by Take(4) always yields four segments. A two-segment slot gets
            // empty form and entry parts, and segments past the fourth are ignored.
            var segments = slot.Segments
                .Concat(EndlessGenerator())
                .Take(4)
                .ToArray();

            // Only the Ids of the first two segments are kept; their copy numbers are dropped.
            return new LorviLinEntryReference(
                segments[0].Id,
                segments[1].Id,
                segments[2].Id,
                segments[2].Copy,
                segments[3].Id,
                segments[3].Copy);
        }
    }
}
