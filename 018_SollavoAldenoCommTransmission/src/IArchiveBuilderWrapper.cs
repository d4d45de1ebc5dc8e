/*
 * A contract for adding named entries to an archive and then taking out the finished archive as
 * bytes or as a stream.
 */
using System.IO;

namespace Sollavo.Aldeno.Comm.Transmission
{
    interface IArchiveBuilderWrapper
    {
        void Add(string filename, Stream stream);
        void Add(string filename, byte[] bytes);
        byte[] ToBytes();
        Stream ToStream();
    }
}
