/*
 * Creates or truncates the file, hands the write stream to a wrapped stream writer, and closes the
 * stream after the write.
 */
using System.IO;

namespace Sollavo.Core.IO
{
  public class FileInfoWriter<TContent> : IWriter<FileInfo, TContent>
  {
    private readonly IWriter<Stream, TContent> _writer;

    public FileInfoWriter(IWriter<Stream, TContent> writer)
    {
      _writer = writer;
    }

    public void Write( FileInfo medium, TContent content)
    {
      using (var stream = medium.Open(FileMode.Create, FileAccess.Write))
        _writer.Write(stream, content);
    }
  }
}
