/*
 * Reads a compiled schema set from a zip file, where the context string names the root schema
 * inside the archive. The overload without a context always throws, so callers must supply one.
 */
using System;
using System.IO;
using Sollavo.Core.IO;
using System.Xml;
using System.Xml.Schema;

namespace Sollavo.Etl.Xml.Schema
{
	public class InPlaceZipFileSchemaSetReader : IReaderWithContext<FileInfo, XmlSchemaSet, string>
	{
		public XmlSchemaSet Read(FileInfo medium, string context)
		{
		    return XmlSchemaSetLoader.LoadSchemaSetFromZipFile(medium, context);
		}

		public XmlSchemaSet Read(FileInfo medium)
		{
			throw new InvalidOperationException("Attempting to read a schema from a zipfile without passing in the context containing what the schemeroot file is, is not allowed.");
		}
	}
}
