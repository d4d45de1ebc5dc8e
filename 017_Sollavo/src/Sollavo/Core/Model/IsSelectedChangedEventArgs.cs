using System;

namespace Sollavo.Core.Model {
  /// <summary>
  /// Encapsulates a change in the IsSelected property value.
  /// </summary>
  public class IsSelectedChangedEventArgs : EventArgs {
    /// <summary>
    /// Holds the new value; it is read after the field has been set.
    /// </summary>
    public bool IsSelected { get; set; }
  }
}
