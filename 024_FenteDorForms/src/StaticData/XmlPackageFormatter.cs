/*
 * Wraps package XML parsing in the IFormatter interface, so a stream can be deserialized into
 * PackageStaticData; serializing throws, and the binder, context and surrogate selector return
 * fixed values and ignore assignment.
 */
using System;
using System.IO;
using System.Xml.XPath;

using FenteDor.Forms.Core;
using FenteDor.Forms.Properties;
using System.Runtime.Serialization;

namespace FenteDor.Forms.StaticData
{
	/// <summary>
	/// Formatter that reads package static data from package XML.
	/// </summary>
	public sealed class XmlPackageFormatter : IFormatter
	{
		#region IFormatter Members

		void IFormatter.Serialize(Stream serializationStream, object graph)
		{
			throw new NotSupportedException();
		}

		object IFormatter.Deserialize(Stream serializationStream)
		{
			// A new reader is made per call; it throws ArgumentException unless the XML holds
			// exactly one package node.
			XmlPackageReader nav = new XmlPackageReader();
			return nav.Read(serializationStream);
		}

		SerializationBinder IFormatter.Binder
		{
			get
			{
				return null;
			}
			set	{ }
		}

		StreamingContext IFormatter.Context
		{
			get { return new StreamingContext(StreamingContextStates.Persistence); }
			set{}
		}

		ISurrogateSelector IFormatter.SurrogateSelector
		{
			get	{ return null;}
			set	{	}
		}

		#endregion
	}
}
