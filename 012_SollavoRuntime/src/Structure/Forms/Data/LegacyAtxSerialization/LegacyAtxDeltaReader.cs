/*
 * Loads legacy delta XML into formset and form data from a folder, a file or a stream. Every path
 * ends in a stream method. That method passes the bytes through the TwoFish reader's Decrypt into
 * a rewound memory buffer, then hands an XmlTextReader over that buffer to
 * LegacyAtxDeltaReaderParser. Folder reading loads the .RET file first, then reads one .VTD file
 * into each form the .RET produced.
 */
using System.IO;
using System.Xml;
using Sollavo.Runtime.Calculation.Values.Services;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.Structure.Forms.Data.LegacyAtxSerialization
{
	public class LegacyAtxDeltaReader
	{
		private const string RetFormExt = ".RET";
		private const string DataFormExt = ".VTD";

		/// <summary>
		/// The forms created from the .RET decide which .VTD files are opened; if a form has no
		/// matching file, File.ReadAllBytes throws.
		/// </summary>
		public IFormsetData ReadFormsetFromFolder(DirectoryInfo di, IArrayCreator arrayCreator)
		{
			var result = ReadRetFromFolder(di, arrayCreator);
			foreach (var form in result.Forms.Items)
			{
				ReadFormFromFolder(form, di, arrayCreator);
			}
			return result;
		}

		public IFormsetData ReadFormsetFromFile(FileInfo fi, IArrayCreator arrayCreator)
		{
			// The whole file is read into memory, so the file handle is released before parsing
			// starts.
			using (var ms = new MemoryStream(File.ReadAllBytes(fi.FullName)))
			{
				return ReadFormsetFromStream(ms, arrayCreator);
			}
		}
 
		public IFormsetData ReadFormsetFromStream(Stream stream, IArrayCreator arrayCreator)
		{
			Stream strm = CheckStreamForEncryption(stream);
			var rdr = new LegacyAtxDeltaReaderParser(CreateXmlReader(strm), arrayCreator);
			rdr.Parse();
			return rdr.Formset;
		}

		public IFormsetData ReadRetFromFolder(DirectoryInfo di, IArrayCreator arrayCreator)
		{
			// The .RET file is named after the folder itself, e.g. folder Book1 gives
			// Book1\Book1.RET.
			return ReadRetFromFile(new FileInfo(Path.Combine(di.FullName, di.Name + RetFormExt)), arrayCreator);
		}

		public IFormsetData ReadRetFromFile(FileInfo fi, IArrayCreator arrayCreator)
		{
			using (var ms = new MemoryStream(File.ReadAllBytes(fi.FullName)))
			{
				return ReadRetFromStream(ms, arrayCreator);
			}
		}
	
		public IFormsetData ReadRetFromStream(Stream stream, IArrayCreator arrayCreator)
		{
			Stream strm = CheckStreamForEncryption(stream);
			var rdr = new LegacyAtxDeltaReaderParser(CreateXmlReader(strm), arrayCreator);
			rdr.Parse();
			return rdr.Formset;
		}

		public void ReadFormFromFolder(IFormData form, DirectoryInfo di, IArrayCreator arrayCreator)
		{
			// Path.ChangeExtension replaces or adds the extension, so table name T1 and T1.XYZ
			// both map to T1.VTD.
			ReadFormFromFile(form, new FileInfo(Path.Combine(di.FullName,
			   Path.ChangeExtension(form.Id.TableName, DataFormExt))), arrayCreator);
		}

		public void ReadFormFromFile(IFormData form, FileInfo fi, IArrayCreator arrayCreator)
		{
			using (var ms = new MemoryStream(File.ReadAllBytes(fi.FullName)))
			{
				ReadFormFromStream(form, ms, arrayCreator);
			}
		}
	
		public void ReadFormFromStream(IFormData form, Stream stream, IArrayCreator arrayCreator)
		{
			Stream strm = CheckStreamForEncryption(stream);
		    // Setting the parser's formset to form.Parent makes it add to the existing formset;
		    // the data goes into whichever form the stream's dlBookDelta names.
		    var rdr = new LegacyAtxDeltaReaderParser(CreateXmlReader(strm), arrayCreator)
		    {
		        Formset = form.Parent
		    };
		    rdr.Parse();
		}

		private static XmlTextReader CreateXmlReader(Stream stream)
		{
			// With a null resolver, the reader does not fetch external DTDs or entities.
			return new XmlTextReader(stream) { XmlResolver = null };
		}

		private static Stream CheckStreamForEncryption(Stream stream)
		{
			var srw = new LegacyAtxTwoFishStreamReaderWriter();
			var strm = new MemoryStream();
			srw.Decrypt(stream, strm);
			strm.Position = 0;
			return strm;
		}
	}
}
