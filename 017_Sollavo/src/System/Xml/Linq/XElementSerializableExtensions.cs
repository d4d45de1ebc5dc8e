using System.Collections.Generic;
using System.Linq;

namespace System.Xml.Linq {
    public static class XElementSerializableExtensions {
        #region Append()

        /// <summary>
        /// Creates a new child XElement underneath the existing element, with the given <paramref name="name"/>, and then
        /// serializes the <paramref name="value"/> into it.
        /// </summary>
        /// <param name="element">The parent (or containing) element that is being serialized.</param>
        /// <param name="name">The name of the child XElement to create.</param>
        /// <param name="value">The value to be serialized into the child XElement</param>
        /// <remarks>
        /// Provides a convenient extension method on XML Element to make Serialization of custom types easier
        /// </remarks>
        public static XElement Append(this XElement element, string name, IXElementSerializable value) {
            if (value != null)
                element.Add(value.ToXElement(name));
            return element;
        }

        /// <summary>
        /// Creates a new child XElement underneath the existing element, and then
        /// serializes the <paramref name="value"/> into it.
        /// </summary>
        /// <param name="element">The parent (or containing) element that is being serialized.</param>
        /// <param name="value">The value to be serialized into the new XElement</param>
        /// <remarks>
        /// Provides convenient extensions to XElement to support serialization of custom types.
        /// </remarks>
        public static XElement Append(this XElement element, IXElementSerializable value) {
            if (value != null)
                element.Add(value.ToXElement());
            return element;
        }

        /// <summary>
        /// Creates a new child XElement underneath the existing element, with the given <paramref name="name"/>, and then
        /// serializes each value in the <paramref name="values"/> collection into the child XElement.
        /// </summary>
        /// <param name="element">The parent (or containing) element that is being serialized.</param>
        /// <param name="name">The name for the child XElement being created.</param>
        /// <param name="values">The values to be serialized into the child XElement.</param>
        public static XElement Append<T>(this XElement element, string name, IEnumerable<T> values)
            where T : IXElementSerializable {
            // The container element is added even when values is null or empty, so an empty list
            // still leaves an empty element behind.
            var list = new XElement(name);
            element.Add(list);
            if (values != null)
                foreach (var value in values)
                    list.Add(value.ToXElement());
            return element;
        }

        /// <summary>
        /// Serializes each value in the <paramref name="children"/> collection into the child XElement.
        /// </summary>
        /// <param name="element">The parent (or containing) element that is being serialized.</param>
        /// <param name="children">The values to be serialized into the child XElement.</param>
        public static XElement Append<T>(this XElement element, IEnumerable<T> children)
            where T : IXElementSerializable {
            if (children != null) {
                foreach (var child in children)
                    element.Add(child.ToXElement());
            }
            return element;
        }

        #endregion

        #region Extract<T,*>

        /// <summary>
        /// This version (with no arguments), is used where typically you are processing a slab of XML.  The resulting
        /// T value will serialize from "this" element.
        /// </summary>
        /// <param name="element">The parent (or containing) element which loads the child value</param>
        public static T Extract<T>(this XElement element)
            where T : IXElementSerializable, new() {
            // The new instance loads from this element itself, not from a child.
            T result = new T();
            result.LoadFromXElement(element);
            return result;
        }

        /// <summary>
        /// This version is used when you don't want to (or can't) add a <c>new()</c> constraint to a method that is
        /// creating instances of type <typeparamref name="T"/> using this extension method.  Instead, factory provides that
        /// ability to allocate a new instance of <typeparamref name="T"/>
        /// </summary>
        public static T Extract<T>(this XElement element, Func<T> factory)
            where T : IXElementSerializable {
            T result = factory();
            result.LoadFromXElement(element);
            return result;
        }

        /// <summary>
        /// This version takes a name of the XElement inside the <paramref name="element"/> and will extract the value within
        /// that Element using T
        /// </summary>
        /// <param name="element">The parent (or containing) element which loads the child value</param>
        /// <param name="factory">Factory method to use to create an instance of type T</param>
        /// <param name="name">The name of the child element that will be deserialized.</param>
        public static T Extract<T>(this XElement element, Func<T> factory, string name)
            where T : IXElementSerializable {
            // Only the first child with this name is used. A missing child gives default(T), which
            // is null for reference types.
            XElement elm = element.Element(name);
            if (elm == null)
                return default(T);
            T result = factory();
            result.LoadFromXElement(elm);
            return result;
        }

        /// <summary>
        /// This version takes a name of the XElement inside the <paramref name="element"/> and will extract the value within
        /// that Element using T
        /// </summary>
        /// <param name="element">The parent (or containing) element which loads the child value</param>
        /// <param name="name">The name of the child element that will be deserialized.</param>
        public static T Extract<T>(this XElement element, string name)
            where T : IXElementSerializable, new() {
            XElement elm = element.Element(name);
            if (elm == null)
                return default(T);
            T result = new T();
            result.LoadFromXElement(elm);
            return result;
        }

        /// <summary>
        /// Read a child element of the given name if it exists and pass it to the callback
        /// immediately
        /// </summary>
        /// <remarks>Similar to Extract but reads in an inline style</remarks>
        public static XElement Extract<T>(this XElement element, string name, Action<T> action)
            where T : class, IXElementSerializable, new() {
            // This path requires a class type so that the null check means a missing child.
            T Value = element.Extract<T>(name);
            if (Value != null)
                action(Value);
            return element;
        }

        /// <summary>
        /// Read all elements of the given child name, pass the collection to the given callback.
        /// </summary>
        /// <remarks>Similar to Extract but reads in an inline style</remarks>
        public static XElement Extract<T>(this XElement element, string containerName, string childName, Action<IEnumerable<T>> action)
            where T : IXElementSerializable, new() {
            // ExtractMultiple returns null when the container is missing, so an empty
            // collection is passed in that case.
            T[] result = (element.ExtractMultiple<T>(containerName, childName) ?? Enumerable.Empty<T>()).ToArray();
            action(result);
            return element;
        }

        #endregion

        #region ExtractMultiple<T,*>()

        /// <summary>
        /// Finds the named child XElement (from \a element ) of the given container, and then extracts all child types beneath IT
        /// into the IEnumerable[T] returned from this extension method.
        /// </summary>
        /// <typeparam name="T">The type of object being extracted from the XElement (file)</typeparam>
        /// <param name="element">The parent (or containing) element which has the child value being searched for.</param>
        /// <param name="containerName">The name of the child XElement which contains all the elements to extract of type T</param>
        public static IEnumerable<T> ExtractMultiple<T>(this XElement element, string containerName, string childName)
            where T : IXElementSerializable, new() {
            // A missing container gives null, not an empty sequence. The result is lazy, so each
            // enumeration deserializes again.
            XElement container = element.Element(containerName);
            if (container != null) {
                // An empty or null childName takes every child element of the container.
                if (String.IsNullOrEmpty(childName))
                    return container.Elements().Select(e => e.Extract<T>());
                return container.Elements(childName).Select(e => e.Extract<T>());
            }
            return null;
        }

        /// <summary>
        /// Extracts all child elements that match the given name into IEnumerable[T] as returned from this extension method.
        /// </summary>
        /// <param name="element">The parent element which has the child value being searched for.</param>
        /// <param name="childName">The name of the child element containing values searched for.</param>
        public static IEnumerable<T> ExtractMultiple<T>(this XElement element, string childName)
            where T : IXElementSerializable, new() {
            // Lazy: each enumeration builds new instances.
            return element.Elements(childName).Select(e => e.Extract<T>());
        }
        #endregion
    }

}
