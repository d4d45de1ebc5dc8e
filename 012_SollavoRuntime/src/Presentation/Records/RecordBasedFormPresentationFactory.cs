/*
 * Builds read-only form presentations either from an existing record or from serialized bytes,
 * which FormPresentationRecord.Read parses into a record first.
 */
namespace Sollavo.Runtime.Presentation.Records
{
    public static class RecordBasedFormPresentationFactory
    {
        public static IFormPresentation Create(FormPresentationRecord record)
        {
            return new FormPresentation(record);
        }

        public static IFormPresentation Create(byte[] data)
        {
            return new FormPresentation(FormPresentationRecord.Read(data));
        }
    }
}
