/*
 * Reads and writes a static calculation form as the byte content of a container item. Reading
 * takes the master id from the parent container's key and asks the factory for a form for that
 * master. It then fills that form from a packed binary stream, using one cached id helper for both
 * the stream's reference loader and the form reader. Writing serialises the form with a fresh
 * uniform id cache, shared by the packed stream writer and the form writer, and stores the
 * resulting bytes.
 */
using System;
using System.IO;
using Sollavo.Core.IO;
using Sollavo.Core.Storage;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Calculation.Values.Services;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Data;
using Sollavo.Runtime.Structure.Forms.Data.Serialization;
using Sollavo.Runtime.Structure.Forms.Static;
using Sollavo.Runtime.Structure.Forms.Static.Serialization;

namespace Sollavo.Runtime.Structure.Forms.Masters.Storage
{
    public class StaticCalcsContainerItemAdapter : IContainerContentAdaptor<IStaticCalcForm>
    {
        private readonly IContainerContent _content;
        private readonly IRuntimeFunctionLibrary _functionLibrary;
        private readonly Func<FormMasterId, IStaticCalcForm> _staticCalcFormFactory;
        private readonly IArrayCreator _arrayCreator;

        public StaticCalcsContainerItemAdapter(IContainerContent content, IRuntimeFunctionLibrary functionLibrary, Func<FormMasterId, IStaticCalcForm> staticCalcFormFactory, IArrayCreator arrayCreator)
        {
            _content = content;
            this._arrayCreator = arrayCreator;
            _functionLibrary = functionLibrary;
            _staticCalcFormFactory = staticCalcFormFactory;
        }

        public ContainerKey Id
        {
            get { return _content.Id; }
        }

        public IContainer Parent
        {
            get { return _content.Parent; }
        }

        public IStaticCalcForm Read()
        {
            // The parent's item id must parse as dotted storage text, e.g. Tax.1.0.3, otherwise
            // parsing throws.
            FormMasterId masterId = Parent.Id.ToFormMasterId();
            IStaticCalcForm ret = _staticCalcFormFactory(masterId);
            // A null form from the factory for this master id is reported as an out-of-range
            // argument.
            if (ret == null) throw new ArgumentOutOfRangeException();

            byte[] contentData = _content.ReadData();
            // Empty content returns the factory's form as it is, with nothing read.
            if (contentData.Length == 0) return ret;

            using (var memoryStream = new NoCloseBinaryReader(new MemoryStream(contentData)))
            {
                // The same helper instance both loads packed references during the stream read and
                // is given to the form reader.
                var cachedIdHelper = new CachedIdHelper();
                var streamReader = new PackedBinaryStreamReader(memoryStream, _arrayCreator, cachedIdHelper.LoadPackedReference);
                var reader = new StaticCalcFormStreamReader(streamReader, _functionLibrary, cachedIdHelper);
                reader.Read(ret);
            }
                
            return ret;
        }

        public void Write(IStaticCalcForm item)
        {
            if (item == null) throw new ArgumentNullException("item");

            using (var memoryStream = new NoCloseBinaryWriter(new MemoryStream()))
            {
                var cache = new UniformIdCache();
                var packedWriter = new PackedBinaryStreamWriter(memoryStream, cache);
                var writer = new StaticCalcFormStreamWriter(packedWriter);
                writer.Write(item, cache);
                // The bytes are taken and stored inside the using block, before the writer is
                // disposed.
                _content.WriteData(memoryStream.GetBytes());
            }
        }
    }
}
