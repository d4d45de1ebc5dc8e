using System.IO;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.ArchiverUtil
{
	public abstract class ArchiveBuilder
	{
        /// <summary>
        /// Adds a file in the directory structure, automatically creating
        /// parent directories.
        /// </summary>
        /// <param name="path">Path of file in the archive</param>
        /// <param name="data">The data to store in the archive file</param>
        /// <remarks>
        /// <para>All parent directories are created.  Adding a file
        ///	will <b>not</b> overwrite an existing file.</para>
        /// <para><paramref name="path"/> must be either a plain
        /// file name (e.g. <c>test.txt</c>) or can specify parent
        /// directories by using a forward slash (not backslash) as
        /// the path delimiter (e.g.
        /// <c>build/32bit/x86/readme.txt</c>).  Cannot specify a
        /// rooted path (e.g. <c>/test/test.txt</c> or
        /// <c>C:\test\test.txt</c>).</para>
        /// </remarks>
        public abstract void Add(string path, Stream data);

        /// <summary>
        /// Writes the archive and closes it so no more data can be added.
        /// </summary>
        public abstract void Close();


        /// <summary>
        /// Implementations give the file extension used for this archive format.
        /// </summary>
        public abstract string DefaultExtension { get; }
	}

	public abstract class ArchiveEntry
	{
		/// <summary>
		/// Entry path within the archive, as given to Add.
		/// </summary>
		public abstract string Name { get; }
		/// <summary>
		/// Directory entries have no data portion to read.
		/// </summary>
		public abstract bool IsDirectory { get; }

        /// <summary>
        /// Reads the data portion of the file and writes it to an output
        /// stream
        /// </summary>
        /// <param name="output">The stream to write the data to</param>
        /// <returns>The total number of bytes written</returns>
        public abstract long Read(Stream output);
	}
}
