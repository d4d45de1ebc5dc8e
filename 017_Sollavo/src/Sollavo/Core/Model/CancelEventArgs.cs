/*
 * Adds a typed Item to the standard cancelable event arguments.
 */
using System.ComponentModel;

namespace Sollavo.Core.Model {
  public class CancelEventArgs<T> : CancelEventArgs {
    public T Item { get; set; }
  }
}
