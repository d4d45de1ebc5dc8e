/*
 * Stores a form presentation as the byte content of a container, giving the base adaptor one
 * reader and one writer. Writing converts the presentation to a record and serialises that record.
 * Reading first gets a fresh presentation from the factory, then chooses a format from the leading
 * bytes. Data that starts with the record signature is rebuilt from the record; any other data is
 * read as a packed binary stream into the fresh presentation. Packed references are not allowed in
 * presentation data, and meeting one throws.
 */
using System;
using System.IO;
using Sollavo.Core.Diagnostics;
using Sollavo.Core.IO;
using Sollavo.Core.Storage;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Presentation.Records;
using Sollavo.Runtime.Presentation.Serialization;
using Sollavo.Runtime.Structure.Forms.Data.Serialization;

namespace Sollavo.Runtime.Structure.Forms.Masters.Storage
{
    public class FormPresentationContainerContentAdapter : ContainerContentAdaptorBase<IFormPresentation>
    {
        private static readonly ILog Log = LogFactory.GetCurrentClassLogger();

        public FormPresentationContainerContentAdapter(IContainerContent content, Func<IFormPresentation> formPresentationFactory)
            : base(content, GetPresentationReader(formPresentationFactory), WritePresentation)
        {
        }

        /// <summary>
        /// Any conversion failure is logged and the exception is rethrown.
        /// The reader treats an empty array as a blank presentation.
        /// </summary>
        private static byte[] WritePresentation(IFormPresentation presentation)
        {
            byte[] ret = new byte[] { };

            Log.Debug(string.Format("Converting Mutable Form Presentation {0} to Records for serialzation.",
                                    presentation.Name));
            
            try
            {
                var converter = new FormPresentationRecordConverter();

                FormPresentationRecord record = converter.Convert(presentation);

                Log.Debug("Conversion Successful.");
                using (var memoryStream = new BinaryWriter(new MemoryStream()))
                {
                    record.Write(memoryStream);
                    ret = memoryStream.GetBytes();
                }
                return ret;
            }
            catch (Exception ex)
            {
                Log.ErrorException(
                    string.Format("Conversion of {0} to records failed.", presentation.Name),
                    ex);
                // A bare throw keeps the original stack trace after the failure has been logged.
                throw;
            }
        }

        private static Func<byte[], IFormPresentation> GetPresentationReader(Func<IFormPresentation> factory)
        {
            return (input =>
            {
                // The factory is called even for empty input, and a null from it is treated as an
                // error instead of an empty result.
                IFormPresentation ret = factory.Invoke();
                if (ret == null) throw new Exception("FormPresentation factory returned null");
                // Empty content returns the factory's blank presentation unchanged.
                if (input.Length == 0) return ret;

                if (FormPresentationRecord.StartsWithSignature(input))
                {
                    FormPresentationRecord record = FormPresentationRecord.Read(input);
                    // On the record path the factory's instance is discarded and a new
                    // presentation built from the record is returned.
                    ret = RecordBasedFormPresentationFactory.Create(record);
                }
                else
                {
                    using (var memoryStream = new NoCloseBinaryReader(new MemoryStream(input)))
                    {
                        // No array creator is supplied, and the reference callback always throws,
                        // so any packed reference in the stream aborts the read.
                        var streamReader = new PackedBinaryStreamReader(memoryStream, null, PackedReferenceReader);
                        var reader = new FormPresentationStreamReader(streamReader);

                        reader.Read(ret);
                    }
                }

                return ret;
            });
        }

        private static IReference PackedReferenceReader(BinaryReader arg)
        {
            throw new InvalidOperationException("FormPresentations should not have PackedReferences in them.");
        }
    }
}
