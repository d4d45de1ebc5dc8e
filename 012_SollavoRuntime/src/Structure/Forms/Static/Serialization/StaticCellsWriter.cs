/*
 * Writes a static calc cell in the order StaticCellsReader expects: the data binding id through
 * the shared UniformIdCache, then metadata, then the formula, all framed by debug start and end
 * markers. A null formula is written as a single count of 0, which the reader takes as a cell with
 * no formula. Any other formula walks StaticFormulaWriter, a visitor that writes one raw value per
 * component. It packs function calls and flow control into app-defined values that the reader
 * unpacks by type number.
 */
using Sollavo.Core.Collections.Serialization;
using Sollavo.Core.IO;
using Sollavo.Core.Metadata;
using Sollavo.Core.Values;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Calculation.Formulas.Static;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Models.Common;

namespace Sollavo.Runtime.Structure.Forms.Static.Serialization
{
    public class StaticCellsWriter : MatrixItemWriterBase<RawValue, IStaticCalcCell>
    {
        private readonly UniformIdCache _idCache;
        private readonly IIdentifiableItemWriter<MetadataKey, IMetadataValue> _metadataStreamWriter;
        private readonly IStaticFormulaVisitor _formulaWriter;

        public StaticCellsWriter(IStreamWriter<RawValue> writer, UniformIdCache idCache) : base(writer)
        {
            _idCache = idCache;
            // The metadata writer shares the same underlying stream, wrapped as a variant writer,
            // so its output falls between the id and the formula.
            _metadataStreamWriter = new MetadataStreamWriter(new VariantWriterAdaptor(writer));
            _formulaWriter = new StaticFormulaWriter(writer, idCache);
        }

        public override void WriteItem(IStaticCalcCell item)
        {
            Writer.WriteDbgStart("Cell: ");
            // write the neutralized uniformId of the referenced location(only data bindings can be cell element references)
            _idCache.WriteUniformIdToStream(Writer, item.DataBindingName);
            _metadataStreamWriter.Write(item.MetadataValues);
            WriteFormula(item.PrimaryFormula.Formula);
            Writer.WriteDbgEnd();
        }

        /// <summary>
        /// Every cell is written; none is skipped.
        /// </summary>
        public override bool ShouldWriteItem(IStaticCalcCell item)
        {
            return true;
        }

        private void WriteFormula(IStaticFormula formula)
        {
            if(formula == null)
            {
                Writer.Write(0);
                return;
            }
            formula.Accept(_formulaWriter);
        }
    }


    /// <summary>
    /// Visitor that writes a formula's components straight to the stream. Each Visit method returns
    /// null, so no flow-control result is handed back to the caller.
    /// </summary>
    public class StaticFormulaWriter : IStaticFormulaVisitor
    {
        private readonly IStreamWriter<RawValue> _writer;
        private readonly UniformIdCache _idCache;

        public StaticFormulaWriter(IStreamWriter<RawValue> writer, UniformIdCache idCache)
        {
            _writer = writer;
            _idCache = idCache;
        }

        /// <summary>
        /// The count written here is the value ReadFormula reads before the components.
        /// </summary>
        public void VisitFormula(int numComponents)
        {
            _writer.Write(numComponents);
        }

        public FlowControl VisitValue(RawValue value)
        {
            _writer.Write(value);
            return null;
        }

        public FlowControl VisitReference(IReference reference)
        {
            // References go through the runtime value proxy rather than being packed by hand here.
            _writer.Write(RuntimeValueProxy.Proxy.CreateValue(reference));
            return null;
        }

        public FlowControl VisitFunction(FunctionId functionId, int numArguments)
        {
            // For example, function id 42 with two arguments is written as PackedFunctionCall
            // wrapping the enhanced value (42, 2), which AddFormulaFunctionCall splits back apart.
            RawValue funcData = RawValue.CreateAppDefinedValue(
                RuntimeAppDefinedValue.PackedFunctionCall,
                RawValue.CreateEnhancedValue(RawValue.Create(functionId.IdNumber), RawValue.Create(numArguments)));
            _writer.Write(funcData);
            return null;
        }

        public FlowControl VisitFlowControl(FlowControl flow)
        {
            // The order op, true span, false span must match the indexes AddFormulaFlowControl
            // reads.
            RawValue[] data = new[]
            {
                RawValue.Create((int)flow.Op),
                RawValue.Create(flow.TrueSpan),
                RawValue.Create(flow.FalseSpan)
            };
            _writer.Write(RawValue.CreateAppDefinedValue(
                -111,
                RawValue.Create(data)));
            return null;
        }
    }
}
