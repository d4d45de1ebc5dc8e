/*
 * Writes an element's extended properties to a binary stream in the layout that
 * BinaryCustomAttributeReader reads back. The layout is an int32 count, then for each property its
 * name, its TypeCode name as a string, and a value encoded by type code. Simple types go through
 * the matching BinaryWriter overload and DateTime goes as ticks. Anything whose type code is
 * Object is serialized by BinaryFormatter onto the underlying stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace FenteDor.Forms.StaticData
{
    internal sealed class BinaryCustomAttributeWriter
    {
        public void WriteAttributes(BinaryWriter writer, StaticDataElement element)
        {
            object value;
            TypeCode tc;
            
            // The count is written even when it is zero, because the reader always consumes it
            // first.
            int numExtended = element.ExtendedPropertyCount;
            writer.Write(numExtended);

            if (numExtended != 0)
            {
                // The number of names enumerated here must equal ExtendedPropertyCount written
                // above. Otherwise the reader falls out of step with the stream.
                ICollection<string> extendedAttributeNames = element.GetExtendedAttributeNames();

                foreach (string sAttribute in extendedAttributeNames)
                {
                    value = element.GetExtendedPropertyValue(sAttribute);
                    // The type code comes from the value's runtime type. An enum value is
                    // therefore written under its underlying integer type code and read back as
                    // that integer, not as the enum.
                    tc = Type.GetTypeCode(value.GetType());
                    writer.Write(sAttribute);
                    // The code is written by name, for example "String", to match the
                    // case-sensitive Enum.Parse on the reading side.
                    writer.Write(tc.ToString());

                    switch (tc)
                    {
                        case TypeCode.Boolean:
                            writer.Write((bool)value);
                            break;
                        case TypeCode.Byte:
                            writer.Write((byte)value);
                            break;
                        case TypeCode.Char:
                            writer.Write((char)value);
                            break;
                        case TypeCode.DateTime:
                            // Only Ticks is stored, so DateTime.Kind is dropped.
                            long dateTimeTicks = ((DateTime)value).Ticks;
                            writer.Write(dateTimeTicks);
                            break;
                        case TypeCode.Decimal:
                            writer.Write((Decimal)value);
                            break;
                        case TypeCode.Double:
                            writer.Write((Double)value);
                            break;
                        case TypeCode.Int16:
                            writer.Write((Int16)value);
                            break;
                        case TypeCode.Int32:
                            writer.Write((Int32)value);
                            break;
                        case TypeCode.Int64:
                            writer.Write((Int64)value);
                            break;
                        case TypeCode.Object:
                            // Objects are serialized onto BaseStream with simple assembly names,
                            // so the value's type must be serializable by BinaryFormatter.
                            BinaryFormatter formatter = new BinaryFormatter();
                            formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
                            formatter.Serialize(writer.BaseStream, value);
                            break;
                        case TypeCode.SByte:
                            writer.Write((SByte)value);
                            break;
                        case TypeCode.Single:
                            writer.Write((Single)value);
                            break;
                        case TypeCode.String:
                            writer.Write((string)value);
                            break;
                        case TypeCode.UInt16:
                            writer.Write((UInt16)value);
                            break;
                        case TypeCode.UInt32:
                            writer.Write((UInt32)value);
                            break;
                        case TypeCode.UInt64:
                            writer.Write((UInt64)value);
                            break;
                        // For values whose type code has no case, such as DBNull, only the name
                        // and type code are written. The reader then stores null for them.
                        default:
                            break;
                    }
                }
            }
        }

    }
}
