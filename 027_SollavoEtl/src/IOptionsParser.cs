/*
 * Builds an Options object from a sequence of option strings.
 */
using System.Collections.Generic;

namespace Sollavo.Etl
{
    public interface IOptionsParser
    {
        Options Parse(IEnumerable<string> options);
    }
}
