/*
 * Describes an enumerable set of pending events with a HasEvents check and a Commit call.
 */
using System.Collections.Generic;

namespace Sollavo.Core.Model
{
    public interface IUncommittedEvents : IEnumerable<object>
    {
        bool HasEvents { get; }
        void Commit();
    }
}
