/*
 * Buffers event objects in the order they are appended until Commit clears them. Enumeration
 * returns them in that order, duplicates included, and HasEvents reports whether any are still
 * pending.
 */
using System.Collections;
using System.Collections.Generic;

namespace Sollavo.Core.Model {
public class UncommittedEvents: IUncommittedEvents {
    private readonly List<object> _events = new List<object>();

    #region IUncommittedEvents Members
    public void Append(object evnt) {
      _events.Add(evnt);
    }
    #endregion

    #region IEnumerable<Object> Members
    public IEnumerator<object> GetEnumerator() {
      return _events.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator() {
      return GetEnumerator();
    }
    #endregion

    public bool HasEvents {
      get { return _events.Count > 0; }
    }

    public void Commit() {
      _events.Clear();
    }
  }
}
