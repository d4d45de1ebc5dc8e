/*
 * Factory helpers that wrap an item in Selectable<T>, unselected unless told otherwise.
 */
namespace Sollavo.Core.Model {
  public static class Selectable {
    public static Selectable<T> Create<T>(T item) {
      return Create(item, false);
    }

    public static Selectable<T> Create<T>(T item, bool selected) {
      return new Selectable<T>(item) { IsSelected = selected };
    }
  }
}
