/*
 * A form type limited to static data flagged as a scratchpad. It exposes the entry named as its
 * result and offers a helper that totals those results across scratchpads.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using FenteDor.Forms.StaticData;

namespace FenteDor.Forms.Engine
{
    [DebuggerDisplay( "Scratchpad ( Name:{Name} Id:{Id} Copy:{Copy} Status:{Status} )" )]
    class Scratchpad : Form
    {
        public Scratchpad( CalcEngineMediator mediator, FormStaticData staticData, int copy )
            : base( mediator, staticData, copy )
        {
            // The base constructor has already run by the time this check rejects non-scratchpad
            // static data.
            if ( !StaticData.IsScratchpad )
                throw new ArgumentOutOfRangeException( "staticData", "Attempt to pass FormStaticData for a Non-Scratchpad form to the Scratchpad() constructor." );
        }

        public Entry ValueEntry
        {
            get
            {
                // The entry is looked up by name on every access, and a missing entry raises
                // EngineException instead of returning null.
                Entry e = GetEntry( StaticData.ScratchpadResultEntryName );
                if ( e == null ) {
                    throw new EngineException( "Unable to find ValueEntry for Scratchpad. Form: {0}", Reference.ToString( "N" ) );
                }
                return e;
            }
        }

        public static double SumValueEntries( IEnumerable<Scratchpad> scratchpads )
        {
            double total = 0;

            foreach ( Scratchpad scratchpad in scratchpads )
            {
                // An empty sequence totals 0, while one scratchpad without its result entry aborts
                // the whole sum with that exception.
                total += scratchpad.ValueEntry.AsDouble;
            }

            return total;
        }
    }
}
