/*
 * Reads an element's extended properties from a binary stream and stores each one on the element
 * by name. The data is an int32 count, then, for each property, its name, the name of its TypeCode
 * as a string, and a value whose encoding depends on that type code. The layout matches what
 * BinaryCustomAttributeWriter.WriteAttributes produces, so the two classes must change together.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace FenteDor.Forms.StaticData
{
    internal sealed class BinaryCustomAttributeReader
    {
        public void ReadAttributes(BinaryReader reader, StaticDataElement element)
        {
            // The count comes first. Zero or a negative value reads nothing more and leaves the
            // element unchanged.
            int numExtended = reader.ReadInt32();

            if (numExtended > 0)
            {
                for (int i = 0; i < numExtended; i++)
                {
                    object value = null;
                    string name = reader.ReadString();
                    string sValueType = reader.ReadString();
                    // The type code is stored as its enum name, such as "Int32", and is matched
                    // case-sensitively. A name that is not a TypeCode member makes Enum.Parse
                    // throw.
                    TypeCode valueType = (TypeCode)Enum.Parse(typeof(TypeCode), sValueType, false);

                    switch (valueType)
                    {
                        case TypeCode.Boolean:
                            value = reader.ReadBoolean();
                            break;
                        case TypeCode.Byte:
                            value = reader.ReadByte();
                            break;
                        case TypeCode.Char:
                            value = reader.ReadChar();
                            break;
                        case TypeCode.DateTime:
                            // Only the raw tick count is stored, so Kind is not carried. A value
                            // written as UTC comes back with DateTimeKind.Unspecified.
                            long dateTimeTick = reader.ReadInt64();
                            value = new DateTime(dateTimeTick);
                            break;
                        case TypeCode.Decimal:
                            value = reader.ReadDecimal();
                            break;
                        case TypeCode.Double:
                            value = reader.ReadDouble();
                            break;
                        case TypeCode.Int16:
                            value = reader.ReadInt16();
                            break;
                        case TypeCode.Int32:
                            value = reader.ReadInt32();
                            break;
                        case TypeCode.Int64:
                            value = reader.ReadInt64();
                            break;
                        case TypeCode.Object:
                            // BinaryFormatter reads Object values straight from the underlying
                            // stream. SerializationTypeAdaptor is installed as its binder, and
                            // simple assembly names are used.
                            BinaryFormatter formatter = new BinaryFormatter();
                            formatter.Binder = new SerializationTypeAdaptor();
                            formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
                            value = formatter.Deserialize(reader.BaseStream);
                            break;
                        case TypeCode.SByte:
                            value = reader.ReadSByte();
                            break;
                        case TypeCode.Single:
                            value = reader.ReadSingle();
                            break;
                        case TypeCode.String:
                            value = reader.ReadString();
                            break;
                        case TypeCode.UInt16:
                            value = reader.ReadUInt16();
                            break;
                        case TypeCode.UInt32:
                            value = reader.ReadUInt32();
                            break;
                        case TypeCode.UInt64:
                            value = reader.ReadUInt64();
                            break;
                        // Type codes with no case here, such as DBNull, have no value bytes, so
                        // the property is stored with a null value.
                        default:
                            break;
                    }
                    // This runs for every entry, including those whose value stayed null.
                    element.SetExtendedPropertyValue(name, value);
                }
            }
        }
    }
}
