/*
 * Collects entry binding records from every form XML file directly inside one directory: each file
 * is loaded as an XDocument and handed to the supplied IDataExtractor, and the per-file results
 * are flattened into one sequence.
 */
using Sollavo.Etl.Support.Kman.Data;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System;

namespace Sollavo.Etl.Support.Kman.Data.DataExtraction
{
    public class ScanningExtractor
    {
        private readonly DirectoryInfo _directoryRoot;
        private readonly IDataExtractor _extractor;

        public ScanningExtractor(DirectoryInfo directoryRoot, IDataExtractor extractor)
        {
            _directoryRoot = directoryRoot;
            _extractor = extractor;
        }

        public IEnumerable<EntryBindingInformation> Extract()
        {
            // Deferred: files are listed and loaded only when the result is enumerated, and again
            // on every enumeration; subdirectories are not searched.
            return _directoryRoot.GetFiles("*.form.xml", SearchOption.TopDirectoryOnly)
                .Select(fn => Extract(fn))
                .SelectMany(eb => eb);
        }

        private IEnumerable<EntryBindingInformation> Extract(FileInfo file)
        {
            using (var file_stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                try
                {
                    var doc = XDocument.Load(System.Xml.XmlReader.Create(file_stream));

                    // Loading or extractor failures become an EtlException naming the file, with
                    // the original inner.
                    return _extractor.Extract(doc);
                }
                catch(Exception ex)
                {
                    throw new EtlException("Failed to load Form File: " + file.Name, ex);
                }
            }
        }
    }
}
