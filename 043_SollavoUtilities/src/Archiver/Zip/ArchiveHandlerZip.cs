/*
 * Hands out Zip-format readers and writers, each wrapping whatever archive stream the caller
 * passes in.
 */
using System.IO;

namespace Sollavo.Utilities.Archiver.Zip
{
    public class ArchiveHandlerZip : ArchiveHandler
    {
       
        public override ArchiveEntryCollection GetExtractor( Stream archive )
        {
            // The extractor gets its stream through a property initializer, while the builder
            // takes it as a constructor argument.
            return new ArchiveEntryCollectionZip { Archive = archive };
        }

        public override ArchiveBuilder GetBuilder( Stream archive )
        {
            return new ArchiveBuilderZip( archive );
        }
    }
}
