/*
 * Opens the file read-only, allowing other readers, passes the stream to a wrapped stream reader,
 * then closes it once reading returns.
 */
using System.IO;

namespace Sollavo.Core.IO
{
  public class FileInfoReader<TContent> : IReader<FileInfo, TContent>
  {
    private readonly IReader<Stream, TContent> _reader;

    public FileInfoReader(IReader<Stream, TContent> reader)
    {
      _reader = reader;
    }

    public TContent Read(FileInfo medium)
    {
      using (var stream = medium.Open(FileMode.Open, FileAccess.Read, FileShare.Read))
        return _reader.Read(stream);
    }
  }
}
