using Sollavo.Core.Collections;
using Sollavo.Core.Collections.Serialization;
using Sollavo.Core.IO;
using Sollavo.Core.Metadata;
using Sollavo.Core.UniformId;
using Sollavo.Core.Values;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.Structure.Forms.Static.Serialization
{
    /// <summary>
    /// Reads what StaticCalcFormStreamWriter wrote into a static calc form. The id table read
    /// first goes to the helper, which the packed reader asks for each packed reference; its
    /// context follows the form and sheet being read.
    /// </summary>
    public class StaticCalcFormStreamReader
    {
        private readonly IStreamReader<RawValue> _reader;
        private readonly IRuntimeFunctionLibrary _functionLibrary;
        private readonly CachedIdHelper _cachedIdHelper;

        public StaticCalcFormStreamReader(IStreamReader<RawValue> reader, IRuntimeFunctionLibrary functionLibrary, CachedIdHelper cachedIdHelper)
        {
            // The id table names its axes by number (the formset's, and the plain ids' such as a
            // reference's container): they must be registered first.
            _ = FormsetUniformIdAxis.Formset;
            _ = UniformId.SimpleRootUniformIdAxis;

            _reader = reader;
            _functionLibrary = functionLibrary;
            _cachedIdHelper = cachedIdHelper;
        }

        public void Read(IStaticCalcForm form)
        {
            var cache = new UniformIdCache();
            cache.ReadTableFromStream(_reader);
            _cachedIdHelper.UniformIdCache = cache;
            _cachedIdHelper.Context = form.UniformId;

            form.FormKeyName = _reader.ReadString();
            new MetadataStreamReader(new VariantReaderAdaptor(_reader)).Read(form.MetadataValues);
            int names = _reader.ReadInt();
            for (int i = 0; i < names; i++)
                form.PresentationNames.Add(_reader.ReadString());
            ReadNamedReferences(form.NamedReferences);

            int sheets = _reader.ReadInt();
            for (int i = 0; i < sheets; i++)
            {
                var sheet = form.Sheets.GetItem(_reader.ReadString(), true);
                _cachedIdHelper.Context = sheet.UniformId;
                new MetadataStreamReader(new VariantReaderAdaptor(_reader)).Read(sheet.MetadataValues);
                ReadNamedReferences(sheet.NamedReferences);
                new StaticCellsReader(_functionLibrary, _reader, cache).Read(sheet.SpreadsheetCells);
            }
        }

        /// <summary>
        /// The packed reader builds each reference in the static model relative to the helper's
        /// context, which is the owner of the names being read.
        /// </summary>
        private void ReadNamedReferences(IItemProvider<string, IStaticCalcNamedReference> names)
        {
            int count = _reader.ReadInt();
            for (int i = 0; i < count; i++)
            {
                var name = names.GetItem(_reader.ReadString(), true);
                if (!_reader.ReadBool()) continue;
                name.Reference = _reader.ReadValue().ActualValue<IReference>();
            }
        }
    }
}
