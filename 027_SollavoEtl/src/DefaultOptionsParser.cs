/*
 * Turns command-line style strings into an Options collection, one Option per input string, in
 * input order.
 */
using System.Collections.Generic;

namespace Sollavo.Etl
{
    public class DefaultOptionsParser : IOptionsParser
    {
        public Options Parse(IEnumerable<string> options)
        {
            var opt = new Options();
            foreach (var op in options)
            {
                opt.Add(ParseOption(op));
            }
            return opt;
        }

        protected virtual Option ParseOption( string os)
        {
            // Only one leading double dash is removed: "-x" keeps its single dash and "--a"
            // becomes "a".
            if ( os.StartsWith( "--" ) ) os = os.Substring( 2 );

            var key = os;
            // Without an '=', the whole text is the key and the value stays null, e.g. "--verbose"
            // gives key "verbose" and value null.
            string val = null;

            if ( os.Contains( "=" ) )
            {
                // Everything after the first '=' becomes the value; "a=b=c" gives
                // key "a" and value "b=c".
                var splitval = os.Split( new[] { '=' }, 2 );
                key = splitval[0];
                val = splitval[1];
            }

            return new Option( key, val );
        }
    }
}
