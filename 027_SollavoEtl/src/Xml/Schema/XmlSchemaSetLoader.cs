/*
 * Reads and compiles a schema set, either from a schema file on disk or from a named root schema
 * inside a zip archive. The disk loader moves the process's current directory to the schema's
 * folder for the compile. The zip loader instead gives the set a resolver bound to the archive, so
 * that includes and imports can be found inside the archive.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using ICSharpCode.SharpZipLib.Zip;
using Sollavo.Etl.Storage;
using Sollavo.Etl.IO.Compression;

namespace Sollavo.Etl.Xml.Schema
{
    public static class XmlSchemaSetLoader
    {
        public static System.Xml.Schema.XmlSchemaSet LoadUsingFileSystem(FileInfo rootSchemaFile)
        {
            // Remenber where we were.
            string originalCurrentDirectory = Directory.GetCurrentDirectory();

            // Move to where the schema file is.
            string newCurrentDirectory = rootSchemaFile.DirectoryName;
            // The current directory is process-wide and is restored even if reading or compiling
            // throws.
            Directory.SetCurrentDirectory(newCurrentDirectory);

            var xmlSchemaSet = new XmlSchemaSet();
            try
            {
                using (FileStream tmpStream = rootSchemaFile.OpenRead())
                {
                    XmlSchema xmlSchema = XmlSchema.Read(System.Xml.XmlReader.Create(tmpStream), null);
                    xmlSchemaSet.Add(xmlSchema);
                    // The schema is read from a stream with no base URI, so during Compile
                    // relative include and import locations resolve against the current directory
                    // set above.
                    xmlSchemaSet.Compile();
                }
            }
            finally
            {
                // Move back.
                Directory.SetCurrentDirectory(originalCurrentDirectory);
            }

            return xmlSchemaSet;
        }



        public static XmlSchemaSet LoadSchemaSetFromZipFile(ZipFile zipFile, string rootSchemaFileName)
        {
            var matchingFileNames = zipFile.ResolveMatchingFileNames(rootSchemaFileName);

            // When several archive entries match, only the first one is used.
            var firstMatchingFileName = matchingFileNames.Any() ? matchingFileNames.First() : String.Empty;

                using (var stream = zipFile.GetContentStream(firstMatchingFileName))
                using (var resolver = new ZipFileXmlResolver(zipFile, firstMatchingFileName, false))
                {
                    var tmpSchema = XmlSchema.Read(System.Xml.XmlReader.Create(stream), null);
                    // The resolver is set before Add and Compile so that referenced schemas are
                    // fetched through it while compiling.
                    var xmlSchemaSet = new XmlSchemaSet()
                    {
                        XmlResolver = resolver
                    };
                xmlSchemaSet.Add(tmpSchema);
                xmlSchemaSet.Compile();

                // The return happens inside both using blocks, so the entry stream and the
                // resolver are disposed only after Compile has finished.
                return xmlSchemaSet;
            }
        }


        public static XmlSchemaSet LoadSchemaSetFromZipFile(FileInfo zipFileInfo, string rootSchemaFileName)
        {
            // The archive is opened read-only with FileShare.Read, so other readers can open the
            // same zip at the same time.
            var zipStream = zipFileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.Read);
            using(var zipFile = new ZipFile(zipStream))
                return LoadSchemaSetFromZipFile(zipFile, rootSchemaFileName);
        }


    }
}
