/*
 * Maps pool names to schema files found under a root directory and compiles the schema for a name
 * on demand. The directory scan runs once, on the first Keys or GetItem call, and its result is
 * cached for the life of the instance, so files added later are not seen. GetItem returns null for
 * an unknown name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using Sollavo.Etl.Storage;

namespace Sollavo.Etl.Xml.Schema
{
	public class XmlSchemaDataSlotPoolRepository : ItemRepositoryBase<string, IDataSlotPool>
	{
		private readonly DirectoryInfo _root;
		private IDictionary<string, FileInfo> _availablePools;


		public XmlSchemaDataSlotPoolRepository(DirectoryInfo root)
		{
			_root = root;
		}

		public override IEnumerable<string> Keys
		{
			get
			{
				ScanForPools();
				return _availablePools.Keys;
			}
		}




		public override IDataSlotPool GetItem(string key)
		{
			ScanForPools();

			FileInfo poolFileInfo;
			if (!_availablePools.TryGetValue(key, out poolFileInfo))
				return null;
			
			// The current directory is moved to the schema's folder so that relative include and
			// import paths resolve during Compile. It is process-wide, and is restored even if Read
			// or Compile throws.
			var currentDirectory = Directory.GetCurrentDirectory();
			var directoryOfPoolFile = Path.GetDirectoryName(poolFileInfo.FullName);
		

			Directory.SetCurrentDirectory(directoryOfPoolFile);
			var schemaSet = new XmlSchemaSet();
			try
			{
				var schema = XmlSchema.Read(XmlReader.Create(poolFileInfo.OpenRead()), null);
				schemaSet.Add(schema);
				schemaSet.Compile();
			}
			finally
			{
				Directory.SetCurrentDirectory(currentDirectory);
			}

			// The compiled set is only wrapped here. Its slots are extracted by the pool when they
			// are first read.
			return new XmlSchemaSetDataSlotPool(key, schemaSet);
		}

		private void ScanForPools()
		{
			if (_availablePools != null)
				return;

			// This matches Return*.xsd in every subfolder and excludes diff_, new_, ReturnHeader
			// and ReturnData names and any path containing \Common\. If two kept files in
			// different folders yield the same key, ToDictionary throws ArgumentException.
			_availablePools = (from file in _root.GetFiles("Return*.xsd", SearchOption.AllDirectories) 
												select new {file, name = file.Name}
												into a
												where !a.name.StartsWith("diff_") && !a.name.StartsWith("new_") && !a.name.StartsWith("ReturnHeader") && !a.name.StartsWith("ReturnData")
												   && !a.file.FullName.Contains("\\Common\\")
												select new { Key = ExtractPoolName(a.file.Name), File = a.file }).ToDictionary(i => i.Key, i => i.File);
		}

		private static string ExtractPoolName(string name)
		{
			// This removes every ".xsd" and then the first six characters, so "Return1040.xsd"
			// becomes "1040".
			return name.Replace(".xsd", String.Empty).Substring(6);
		}
	}
}
