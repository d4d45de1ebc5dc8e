namespace Sollavo.Core.Values.Proxy.Implementation.ByteArray
{
    using Sollavo.Core.Values.Proxy.Packing;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Creates new values from the supplied input. This is a special value creator that
    /// returns byte[] results.
    /// </summary>
    /// <typeparam name="TValueProxy">The provider of the proxy for this type.</typeparam>
    public class OpenByteArrayValueCreator<TValueProxy> : ValueCreatorBase<byte[], ByteArrayValueCreatorBase>, IValueCreator<byte[]>
        where TValueProxy : IValueProxy<byte[]>
    {
        /// <summary>
        /// Gets or sets the value reader/writer.
        /// </summary>
        public TValueProxy Proxy { get; set; }

        /// <summary>
        /// Creates a byte array from a double value.
        /// </summary>
        /// <param name="value">The double value.</param>
        /// <returns>The byte array.</returns>
        public byte[] CreateValue(double value)
        {
            // Every CreateValue follows one pattern: a fresh writer, a packed visitor, then the
            // trimmed buffer, so results never share storage.
            var writer = new ByteArrayBinaryWriter();
            IValueVisitor<IBinaryWriter, byte[], int> visitor = new PackedWriterVisitor<byte[]>();
            visitor.Visit(writer, value);
            return writer.Buffer;
        }

        /// <summary>
        /// Creates a byte array from an integer value.
        /// </summary>
        /// <param name="value">The integer value.</param>
        /// <returns>The byte array.</returns>
        public byte[] CreateValue(int value)
        {
            var writer = new ByteArrayBinaryWriter();
            IValueVisitor<IBinaryWriter, byte[], int> visitor = new PackedWriterVisitor<byte[]>();
            visitor.Visit(writer, value);
            return writer.Buffer;
        }

        /// <summary>
        /// Creates a byte array from a string value.
        /// </summary>
        /// <param name="value">The string value.</param>
        /// <returns>The byte array.</returns>
        public byte[] CreateValue(string value)
        {
            var writer = new ByteArrayBinaryWriter();
            IValueVisitor<IBinaryWriter, byte[], int> visitor = new PackedWriterVisitor<byte[]>();
            visitor.Visit(writer, value);
            return writer.Buffer;
        }

        /// <summary>
        /// Creates a byte array from a boolean value.
        /// </summary>
        /// <param name="value">The boolean value.</param>
        /// <returns>The byte array.</returns>
        public byte[] CreateValue(bool value)
        {
            var writer = new ByteArrayBinaryWriter();
            IValueVisitor<IBinaryWriter, byte[], int> visitor = new PackedWriterVisitor<byte[]>();
            visitor.Visit(writer, value);
            return writer.Buffer;
        }

        /// <summary>
        /// Creates a byte array from a Guid value.
        /// </summary>
        /// <param name="value">The Guid value.</param>
        /// <returns>The byte array.</returns>
        public byte[] CreateValue(Guid value)
        {
            var writer = new ByteArrayBinaryWriter();
            IValueVisitor<IBinaryWriter, byte[], int> visitor = new PackedWriterVisitor<byte[]>();
            visitor.Visit(writer, value);
            return writer.Buffer;
        }

        /// <summary>
        /// Creates a byte array from a DateTime value.
        /// </summary>
        /// <param name="value">The DateTime value.</param>
        /// <returns>The byte array.</returns>
        public byte[] CreateValue(DateTime value)
        {
            var writer = new ByteArrayBinaryWriter();
            IValueVisitor<IBinaryWriter, byte[], int> visitor = new PackedWriterVisitor<byte[]>();
            visitor.Visit(writer, value);
            return writer.Buffer;
        }

        /// <summary>
        /// Creates a byte array from a name-value pair.
        /// </summary>
        /// <param name="pair">The name-value pair value.</param>
        /// <returns>The byte array.</returns>
        public byte[] CreateValue(EnhancedValue<byte[]> pair)
        {
            // The pair is encoded through the same visitor, so its format is whatever
            // PackedWriterVisitor produces for this type.
            var writer = new ByteArrayBinaryWriter();
            IValueVisitor<IBinaryWriter, byte[], int> visitor = new PackedWriterVisitor<byte[]>();
            visitor.Visit(writer, pair);
            return writer.Buffer;
        }

        /// <summary>
        /// Creates a byte array from an app-defined value.
        /// </summary>
        /// <param name="value">The app-defined value value.</param>
        /// <returns>The byte array.</returns>
        public byte[] CreateValue(AppDefinedValue<byte[]> value)
        {
            var writer = new ByteArrayBinaryWriter();
            IValueVisitor<IBinaryWriter, byte[], int> visitor = new PackedWriterVisitor<byte[]>();
            visitor.Visit(writer, value);
            return writer.Buffer;
        }

        /// <summary>
        /// Creates a byte array from a list of values.
        /// </summary>
        /// <param name="valueList">The list of values.</param>
        /// <returns>The byte array value list.</returns>
        public byte[] CreateValueFromList(IEnumerable<byte[]> valueList)
        {
            // The list is passed whole to the visitor, which decides the framing of the elements.
            var writer = new ByteArrayBinaryWriter();
            IValueVisitor<IBinaryWriter, byte[], int> visitor = new PackedWriterVisitor<byte[]>();
            visitor.Visit(writer, valueList);
            return writer.Buffer;
        }

        /// <summary>
        /// Creates a value from a binary object.
        /// </summary>
        /// <param name="value">The binary object value.</param>
        /// <returns>The byte array.</returns>
        public byte[] CreateValue(byte[] value)
        {
            // The input bytes are wrapped by the visitor's packing, not returned as they are.
            var writer = new ByteArrayBinaryWriter();
            IValueVisitor<IBinaryWriter, byte[], int> visitor = new PackedWriterVisitor<byte[]>();
            visitor.Visit(writer, value);
            return writer.Buffer;
        }

        /// <summary>
        /// Creates a value from a decimal number.
        /// </summary>
        /// <param name="value">The decimal value.</param>
        /// <returns>The byte array.</returns>
        public byte[] CreateValue(decimal value)
        {
            // Packs through the visitor rather than the writer's plain 16-byte decimal form.
            var writer = new ByteArrayBinaryWriter();
            IValueVisitor<IBinaryWriter, byte[], int> visitor = new PackedWriterVisitor<byte[]>();
            visitor.Visit(writer, value);
            return writer.Buffer;
        }
    }
}
