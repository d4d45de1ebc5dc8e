using System.Collections.Generic;
using System.Reflection;
using System.Linq;

namespace System {
    /// <summary>
    /// Provides application-wide type extension methods.
    /// </summary>
    public static class TypeExtensions {
        /// <summary>
        /// Returns only the type name and assembly name from the AssemblyQualifiedName property of a Type. <br/>
        /// e.g. "MyRootTypeNameSpace.MyContainingClassName+MyTypeName, MyAssembly, Version=1.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"
        /// is converted to "MyRootTypeNameSpace.MyContainingClassName+MyTypeName, MyAssembly"
        /// </summary>
        /// <returns>A new string which contains the type name and assembly name</returns>
        public static string GetAssemblyQualifiedPartialName(this Type type) {
            // This assumes AssemblyQualifiedName ends with ", " followed by the assembly's full
            // name. It is null for generic parameters, which makes this throw.
            var qualifiedName = type.AssemblyQualifiedName;
            return qualifiedName.Substring(0, qualifiedName.Length - type.Assembly.FullName.Length) + type.Assembly.GetName().Name;
        }

        /// <summary>
        /// Returns only the full name of a type without any of the generic type information appended to it's name<br/>
        /// e.g. "MyNamespace.MyType[MyNamespace.MyOtherType, MyAssemblyName, Version=1.0.0.0, Culture=neutral, PublicKeyToken=3a37343a34343228]"<br/>
        /// is converted to<br/>
        /// "MyNamespace.MyType"
        /// </summary>
        public static string GenericFullName(this Type type) {
            var typeName = type.FullName;
            var asIndex = typeName.IndexOf('[');

            // Checks greater than 0, so only a '[' after the first character truncates the name.
            // FullName can be null for open generic constructs.
            if (asIndex > 0)
                typeName = typeName.Substring(0, asIndex);

            return typeName;
        }

        /// <summary>
        /// Is this type implementing the given interface?
        /// </summary>
        /// <typeparam name="T">The interface type to compare</typeparam>
        /// <param name="type">The type</param>
        /// <returns>True if the type implements the interface, false otherwise</returns>
        public static bool ImplementsInterface<T>(this Type type) {
            return ImplementsInterface(type, typeof(T));
        }

        /// <summary>
        /// Is this type implementing the given interface?
        /// </summary>
        /// <param name="type">The type</param>
        /// <param name="typeToCheck">The type to check against to see if it is an interface on this type.</param>
        public static bool ImplementsInterface(this Type type, Type typeToCheck) {
            // Matches by full name, so any interface with the same full name, from any assembly,
            // counts.
            return type.GetInterfaces().Any(i => i.FullName == typeToCheck.FullName);
        }

        public static IEnumerable<T> GetStaticFieldsOfType<T>(this Type type) {
            var fields = new List<T>();
            // GetFields without flags returns only public fields, static and instance.
            var typeFields = type.GetFields();
            if (typeFields.Length == 0)
                return fields;

            Type fieldType = typeof(T);
            fields.AddRange(typeFields
                                .Where(fi => fi.IsStatic && fi.FieldType == fieldType)
                                .Select(
                                    fi =>
                                    (T)fi.GetValue(null)));
            return fields;
        }
    }
}
