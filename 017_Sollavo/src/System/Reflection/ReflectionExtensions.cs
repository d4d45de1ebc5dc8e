using System.Collections.Generic;
using System.Linq;

namespace System.Reflection {
    public static class ReflectionExtensions {
        /// <summary>
        /// Searches for the given type (which must be a TAttribute type) on the ICustomAttributeProvider.
        /// If found, then uses the typeExtractor to morph the TAttribute into a type.
        /// Returns all the types instead.
        /// </summary>
        public static IEnumerable<Type> GetProviderTypes<T>(this ICustomAttributeProvider provider, Func<T, Type> typeExtractor) where T : Attribute {
            // Includes inherited attributes. ToList forces the extractor to run now rather than on
            // each enumeration.
            return provider.GetCustomAttributes(typeof(T), true).Cast<T>().Select(attr => typeExtractor(attr)).ToList();
        }

        /// <summary>
        /// Searches for the given type (which must be a TAttribute type) on the ICustomAttributeProvider.
        /// If found, then uses the typeExtractor to morph the TAttribute into a type, and then looks for
        /// any static fields on those types which match the TFieldType.  These are then returned to the caller.
        /// </summary>
        public static IEnumerable<TFieldType> GetProviderTypeFields<TAttribute, TFieldType>(this ICustomAttributeProvider provider, Func<TAttribute, Type> typeExtractor) where TAttribute : Attribute {
            // Flattens the matching public static fields of every type the attributes name, in
            // attribute order. A type with no matching fields adds nothing.
            return
                GetProviderTypes<TAttribute>(provider, typeExtractor).Select(
                    type => type.GetStaticFieldsOfType<TFieldType>()).SelectMany(d => d);
        }
    }
}
