/*
 * Raises a PropertyChanged handler with the given property name, and does nothing when the handler
 * is null.
 */
using System.ComponentModel;

namespace Sollavo.Core.Model {
  public static class ViewModelHelpers {
    public static void Notify(this PropertyChangedEventHandler eventHandler, object sender, string propertyName) {
      if(null == eventHandler) {
        return;
      }

      eventHandler(sender, new PropertyChangedEventArgs(propertyName));
    }
  }
}
