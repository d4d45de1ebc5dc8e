/*
 * Tests an item against null; non-nullable value types always pass.
 */
namespace Sollavo.Core
{
    public static class GenericExtensionsOfT
    {
        public static bool NotNullPredicate<T>(T item)
        {
            return item != null;
        }
    }
}
