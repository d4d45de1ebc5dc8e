/*
 * Reads a view family from a resource file on disk, in which the entry named manifest.dat
 * describes the family and every other entry is a view definition. Each read opens the file, walks
 * all entries through ProcessEntriesInResource and closes it in a finally block. The family is
 * loaded on first request and cached, while view definitions are read again on each call. The
 * culture comes from the name of the folder that holds the file.
 */
#region Using...

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Globalization;
using System.Resources;

#endregion

namespace FenteDor.Forms.Views
{
    [Serializable]
    internal class FileViewFamilyData : IViewFamilyData
    {
        #region Private Members

        const string ManifestName = "manifest.dat";
        /// <summary>
        /// Set by OpenFile and cleared by CloseFile, so it is non-null only while
        /// ProcessEntriesInResource is running.
        /// </summary>
        ResourceReader _reader;
        FileInfo _fileInfo;
        ViewFamily _family;
        Dictionary<string, byte[]> _data = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        CultureInfo _culture = CultureInfo.InvariantCulture;

        #endregion

        #region Constructors

        public FileViewFamilyData(string fileName)
        {
            _fileInfo = new FileInfo(fileName);
            // A file in a folder named after a culture, such as "de-DE", takes that culture.
            // A folder name that is not a known culture name leaves the invariant culture.
            string directoryName = _fileInfo.Directory.Name;
            if (!string.IsNullOrEmpty(directoryName))
            {
                // CultureNotFoundException derives from ArgumentException, so an unknown folder
                // name is caught here.
                try { _culture = CultureInfo.GetCultureInfo(directoryName); }
                catch (ArgumentException) { _culture = CultureInfo.InvariantCulture; }
            }
        }

        #endregion

        #region Private Methods.

        void OpenFile()
        {
            _reader = new ResourceReader(_fileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.Read));
        }

        void CloseFile()
        {
            _reader.Close();
            _reader = null;
        }

        bool IsManifestName(string key)
        {
            return string.Compare(key, ManifestName, StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <summary>
        /// Closes the file in finally, so an exception thrown by the action, such as the
        /// duplicate-manifest error, still releases the file.
        /// </summary>
        void ProcessEntriesInResource(Action<DictionaryEntry> action)
        {
            OpenFile();
            try
            {
                IDictionaryEnumerator enumerator = _reader.GetEnumerator();
                while (enumerator.MoveNext())
                    action((DictionaryEntry)enumerator.Current);
            }
            finally
            {
                CloseFile();
            }
        }

        void ReadViewFamilyData()
        {
            // Starts empty so its Length serves both as the already-seen flag for the duplicate
            // check and as the missing-manifest check after the scan.
            byte[] manifestData = new byte[] { };
            ProcessEntriesInResource(entry =>
            {
                string key = (string)entry.Key;
                if (IsManifestName(key))
                {
                    if (manifestData.Length > 0)
                        throw new Exception("Duplicate manifests in View File");

                    manifestData = (byte[])entry.Value;
                }
            });

            if (manifestData.Length == 0)
                throw new Exception("View file with no manifest!");

            _family = ViewFamily.Load(manifestData);
        }

        #endregion

        #region Public Methods [IViewFamilyData Members]

        public ViewFamily GetViewFamily()
        {
            // Cached after the first successful read; if the read throws, the field stays null and
            // the next call reads the file again.
            if (_family == null)
                ReadViewFamilyData();

            return _family;
        }

        public CultureInfo Culture
        { get { return _culture; } }

        public ICollection<ViewDefinition> GetViewDefinitions()
        {
            Collection<ViewDefinition> result = new Collection<ViewDefinition>();

            // Skips the manifest and loads every other entry as a view definition, so each call
            // opens and scans the whole file again.
            ProcessEntriesInResource(entry =>
            {
                string key = (string)entry.Key;
                if (IsManifestName(key))
                    return;

                result.Add(ViewDefinition.Load((byte[])entry.Value));
            });

            return result;
        }

        /// <summary>
        /// Reading Id loads the family first if it is not loaded yet.
        /// </summary>
        public Guid Id { get { return GetViewFamily().Id; } }

        #endregion
    }
}
