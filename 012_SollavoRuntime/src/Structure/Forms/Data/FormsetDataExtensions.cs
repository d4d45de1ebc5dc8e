/*
 * Saves an IFormsetData to a stream and loads it back. Each method builds the packed binary reader
 * or writer and hands the formset to the matching visitor.
 */
using System.IO;
using Sollavo.Core.IO;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Calculation.Values.Services;
using Sollavo.Runtime.Structure.Forms.Data.Serialization;

namespace Sollavo.Runtime.Structure.Forms.Data
{
    public static class FormsetDataExtensions
    {
        public static void WriteToStream(this IFormsetData formset, Stream stream, bool saveCalcs = false)
        {
            // saveCalcs is passed on to the visitor, which decides whether calculated values are
            // written.
            var writer = new PackedBinaryStreamWriter(stream);
            var visitor = new FormsetDataStreamWriter(writer, saveCalcs);
            visitor.Write(formset);
        }

        public static void ReadFromStream(this IFormsetData formset, Stream stream, IArrayCreator arrayCreator)
        {
            var reader = new PackedBinaryStreamReader(stream, arrayCreator, null);
            var visitor = new FormsetDataStreamReader(reader);
            visitor.Read(formset);
            // Called only after Read has filled every part of the formset, so the loads themselves
            // leave no modified state behind.
            formset.ClearModified();
        }
    }
}
