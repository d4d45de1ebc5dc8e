/*
 * Serialises a formset or a single form as legacy delta XML, optionally encrypted. The file and
 * folder methods build output in a MemoryStream and write each file in one call, creating the
 * directory when needed. The stream methods point an XmlTextWriter at the target stream or, when
 * Encrypt is set, at an intermediate buffer. They run LegacyAtxDeltaWriterVisitor, flush, then
 * encrypt the buffer into the target. The folder layout matches the reader's: a .RET named after
 * the folder plus one .VTD per form.
 */
using System.IO;
using System.Text;
using System.Xml;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.Structure.Forms.Data.LegacyAtxSerialization
{
	public class LegacyAtxDeltaWriter
	{
		private const string RetFormExt = ".RET";
		private const string DataFormExt = ".VTD";

		/// <summary>
		/// Read at each write call. When set, output goes through the TwoFish writer instead of
		/// straight to the target stream.
		/// </summary>
		public bool Encrypt;
		/// <summary>
		/// Passed to every visitor so that calculated values are included or left out.
		/// </summary>
		public bool SaveCalculatedValues;

		public void WriteFormsetToFolder(IFormsetData formset, DirectoryInfo di)
		{
			CheckFolderExists(di);
			WriteRetToFolder(formset, di);
			foreach (var form in formset.Forms.Items)
			{
				WriteFormToFolder(form, di);
			}
		}

		public void WriteFormsetToFile(IFormsetData formset, FileInfo fi)
		{
			CheckFolderExists(fi.Directory);
			using (var ms = new MemoryStream())
			{
				WriteFormsetToStream(formset, ms);
				File.WriteAllBytes(fi.FullName, ms.GetBytes());
			}
		}

		public void WriteFormsetToStream(IFormsetData formset, Stream stream)
		{
			Stream strm = Encrypt ? GetEncryptStream() : stream;
			var xtw = CreateXmlTextWriter(strm);
			var dw = new LegacyAtxDeltaWriterVisitor(xtw) { SaveCalculatedValues = SaveCalculatedValues };
			dw.Visit(formset);
			// Flushing moves buffered text into strm; without it, encryption would see incomplete
			// XML.
			xtw.Flush();
			if (Encrypt)
			{
				DoEncrypt(strm, ref stream);
			}
		}

		public void WriteRetToFolder(IFormsetData formset, DirectoryInfo di)
		{
			WriteRetToFile(formset, new FileInfo(Path.Combine(di.FullName, di.Name + RetFormExt)));
		}

		public void WriteRetToFile(IFormsetData formset, FileInfo fi)
		{
			CheckFolderExists(fi.Directory);
			using (var ms = new MemoryStream())
			{
				WriteRetToStream(formset, ms);
				File.WriteAllBytes(fi.FullName, ms.GetBytes());
			}
		}

		public void WriteRetToStream(IFormsetData formset, Stream stream)
		{
			Stream strm = Encrypt ? GetEncryptStream() : stream;
			var xtw = CreateXmlTextWriter(strm);
			// WriteRetOnly limits the visitor to the .RET content.
			var dw = new LegacyAtxDeltaWriterVisitor(xtw) { SaveCalculatedValues = SaveCalculatedValues, WriteRetOnly = true };
			dw.Visit(formset);
			xtw.Flush();
			if (Encrypt)
			{
				DoEncrypt(strm, ref stream);
			}
		}

		public void WriteFormToFolder(IFormData form, DirectoryInfo di)
		{
			WriteFormToFile(form, new FileInfo(Path.Combine(di.FullName,
				Path.ChangeExtension(form.Id.TableName, DataFormExt))));
		}

		public void WriteFormToFile(IFormData form, FileInfo fi)
		{
			CheckFolderExists(fi.Directory);
			using (var ms = new MemoryStream())
			{
				WriteFormToStream(form, ms);
				File.WriteAllBytes(fi.FullName, ms.GetBytes());
			}
		}

		public void WriteFormToStream(IFormData form, Stream stream)
		{
			Stream strm = Encrypt ? GetEncryptStream() : stream;
			var xtw = CreateXmlTextWriter(strm);
			var dw = new LegacyAtxDeltaWriterVisitor(xtw) { SaveCalculatedValues = SaveCalculatedValues };
			dw.Visit(form);
			xtw.Flush();
			if (Encrypt)
			{
				DoEncrypt(strm, ref stream);
			}
		}

		private static XmlTextWriter CreateXmlTextWriter(Stream stream)
		{
			// Text is written as Windows-1252 with indentation.
			return new XmlTextWriter(stream, Encoding.GetEncoding(1252)) { Formatting = Formatting.Indented};
		}

		private static Stream GetEncryptStream()
		{
			return new MemoryStream();
		}

		private static void CheckFolderExists(DirectoryInfo di)
		{
			if (!di.Exists) { di.Create(); }
		}

		public void DoEncrypt(Stream srcStream, ref Stream dstStream)
		{
			// Rewinding is needed because the XML writer leaves the buffer positioned at its end.
			srcStream.Position = 0;
			if (Encrypt)
			{
				var crypto = new LegacyAtxTwoFishStreamReaderWriter();
				crypto.Encrypt(srcStream, dstStream);
			}
			else
            {
				// When Encrypt is off, the buffer's bytes are copied to the destination unchanged.
				dstStream.Write(srcStream.GetBytes(), 0, (int)srcStream.Length);
            }
		}
	}
}
