/*
 * Growable list of presentation names that exposes their count and lets them be enumerated.
 */
namespace Sollavo.Runtime.Structure.Forms.Static
{
    using System.Collections.Generic;

    public interface IStaticCalcSheetPresentationNames
    {
        int Count { get; }

        IEnumerable<string> Names { get; }

        void Add(string name);
    }
}
