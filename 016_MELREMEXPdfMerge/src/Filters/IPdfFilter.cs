using System.IO;


namespace MELREMEX.PdfMerge.Filters
{
    /// <summary>
    /// Specifies the API that must implement the PDF filters
    /// </summary>
    internal interface IPdfFilter
    {
        /// <summary>
        /// Returns if the filter is a Coding/Decoding filter (CODEC) or something else
        /// If the filter is not a CODEC, the decoder must be able to deal with the outputed
        /// </summary>
        /// <returns>true if filter is a codec type (ie, the specification desires that this filter to be
        /// the last one to apply for decoding, or the first for encoding</returns>
        bool IsCODEC();
        /// <summary>
        /// Encodes the source stream, writting the output into the destination stream
        /// The streams must be opened before calling this methods, and may be closed after its execution
        /// </summary>
        /// <param name="SourceStream">The stream that serves as input to this method. Cannot be null</param>
        /// <param name="DestinationStream">The stream that serves as output of this method. Cannot be null</param>
        void Encode(Stream SourceStream, Stream DestinationStream);
        /// <summary>
        /// Decodes the source stream, writting the output into the destination stream
        /// The streams must be opened before calling this methods, and may be closed after its execution
        /// </summary>
        /// <param name="SourceStream">The stream that serves as input to this method. Cannot be null</param>
        /// <param name="DestinationStream">The stream that serves as output of this method. Cannot be null</param>
        void Decode(Stream SourceStream, Stream DestinationStream);
    }
}
