/*
 * Copies a formset data tree into another formset. DuplicateFormset creates the destination
 * through a factory, under the source id or a new GUID string. DuplicateFormsetContents then
 * copies forms, then formset metadata, then attachments if asked. Each level calls
 * DuplicateIntoEmpty with the method for the level below: forms fill sheets, cells and metadata,
 * sheets fill metadata and cells, cells take id, entered value and metadata. Metadata values are
 * rebuilt by DuplicateValue according to their type tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.Diagnostics;
using Sollavo.Core.Metadata;
using Sollavo.Core.Values;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Structure.Forms.StoredFormset;

namespace Sollavo.Runtime.Structure.Forms.Data
{

    public class FormsetDataDuplicator
    {
        public IFormsetData DuplicateFormset(IFormsetData source, IFormsetDataFactory destination, FormsetDataDuplicaterOptions options = FormsetDataDuplicaterOptions.None)
        {
            // Without DuplicateFormsetID the copy gets a fresh id from Guid.NewGuid().ToString(),
            // so source and copy carry different ids.
            var destinationFormset = options.HasFlag(FormsetDataDuplicaterOptions.DuplicateFormsetID) ? destination.Create(source.Id) : destination.Create(Guid.NewGuid().ToString());

            DuplicateFormsetContents(source, destinationFormset, options);

            return destinationFormset;
        }

        public void DuplicateFormsetContents(IFormsetData source, IFormsetData destination, FormsetDataDuplicaterOptions options = FormsetDataDuplicaterOptions.None)
        {
            // Each DuplicateIntoEmpty call receives the per-item method for the next level down,
            // which fills in each destination item it is paired with.
            source.Forms.DuplicateIntoEmpty(destination.Forms, DuplicateFormContents);
            source.MetadataValues.DuplicateIntoEmpty(destination.MetadataValues, DuplicateMetadataValueContents);

            // Attachments are copied only with the DuplicateAttachments flag; otherwise the
            // destination's attachment provider is left as the factory made it.
            if (options.HasFlag(FormsetDataDuplicaterOptions.DuplicateAttachments))
            {
                source.Attachments.DuplicateIntoEmpty(destination.Attachments, DuplicateAttachments);
            }
        }

        public void DuplicateAttachments(IAttachment source, IAttachment destination)
        {
            // The attachment's data is read from the source and written to the destination. Its
            // metadata is then copied through the item-provider view of each side.
            destination.WriteData(source.ReadData());
            source.Metadata.AsItemProvider().DuplicateIntoEmpty(destination.Metadata.AsItemProvider(), DuplicateMetadataValueContents);
        }

        public void DuplicateFormContents(IFormData source, IFormData destination)
        {
            // The master id is assigned directly, before sheets, cells and metadata are filled.
            destination.MasterId = source.MasterId;

            source.Sheets.DuplicateIntoEmpty(destination.Sheets, DuplicateSheetContents);
            source.Cells.DuplicateIntoEmpty(destination.Cells, DuplicateNamedCellContents);
            source.MetadataValues.DuplicateIntoEmpty(destination.MetadataValues, DuplicateMetadataValueContents);
        }


        public void DuplicateSheetContents(ISheetData source, ISheetData destination)
        {
            source.MetadataValues.DuplicateIntoEmpty(destination.MetadataValues, DuplicateMetadataValueContents);
            source.Cells.DuplicateIntoEmpty(destination.Cells, DuplicateNamedCellContents);
        }

        public void DuplicateNamedCellContents(INamedCellData source, INamedCellData destination)
        {
            // The destination cell is re-keyed to the source id. It receives EnteredValue as it
            // stands, not routed through DuplicateValue.
            destination.ChangeKey(source.Id);
            destination.Value = source.EnteredValue;
            source.MetadataValues.DuplicateIntoEmpty(destination.MetadataValues, DuplicateMetadataValueContents);
        }
        public void DuplicateDataValueContents(INamedValue<RawValue> source, INamedValue<RawValue> destination)
        {
            destination.Value = DuplicateValue(source.Value);
        }
        public void DuplicateMetadataValueContents(IMetadataValue source, IMetadataValue destination)
        {
            // Metadata makes a round trip: the Variant's raw value is rebuilt by DuplicateValue,
            // then wrapped back with Variant.FromRawValue.
            var val = DuplicateValue(source.Value.RawValue);
            destination.Value = Variant.FromRawValue(val);
        }

        public RawValue DuplicateValue(RawValue source)
        {
            // Each case reads the stored value as the CLR type the tag names and recreates it
            // through the proxy. For example, Digit is read as int, ExactDecimal as decimal, and
            // the RawValue tag as double. Empty and StickyEmpty return RawValue.Empty and
            // RawValue.StickyEmpty.
            switch (source.GetValueType())
            {
                case RawValueType.Invalid: throw new InvalidOperationException("Source value reported Null type! (which should not happen) Cannot duplicate");
                case RawValueType.RawValue: return RuntimeValueProxy.Proxy.CreateValue(source.ActualValue<double>());
                case RawValueType.Digit: return RuntimeValueProxy.Proxy.CreateValue(source.ActualValue<int>());
                case RawValueType.Text: return RuntimeValueProxy.Proxy.CreateValue(source.ActualValue<string>());
                case RawValueType.YesNo: return RuntimeValueProxy.Proxy.CreateValue(source.ActualValue<bool>());
                case RawValueType.ImportedObjectGuid: return RuntimeValueProxy.Proxy.CreateValue(source.ActualValue<Guid>());
                case RawValueType.ExactDecimal:  return RuntimeValueProxy.Proxy.CreateValue(source.ActualValue<decimal>());
                case RawValueType.Binary: return RuntimeValueProxy.Proxy.CreateValue(source.ActualValue<byte[]>());
                case RawValueType.DateTime: return RuntimeValueProxy.Proxy.CreateValue(source.ActualValue<DateTime>());
                case RawValueType.Error: return RuntimeValueProxy.Proxy.CreateValue(source.ActualValue<CalcValueError>());
                case RawValueType.Empty: return RawValue.Empty;
                case RawValueType.StickyEmpty: return RawValue.StickyEmpty;
                case RawValueType.ValueList: return DuplicateValueList(source.ActualValue<IEnumerable<RawValue>>());
                // Reference, Array, Range and ArrayRef throw NotImplementedException. Since forms
                // are copied before formset metadata, such a value can stop duplication with the
                // destination already partly filled.
                case RawValueType.Reference: throw new NotImplementedException("References not (yet?) supported");
                case RawValueType.Array: throw new NotImplementedException("Arrays not yet supported");
                case RawValueType.Range: throw new NotImplementedException("Arrays not yet supported");
                case RawValueType.ArrayRef: throw new NotImplementedException("ArrayRefs not (yet?) supported");
                // A tag outside the listed cases throws ArgumentOutOfRangeException.
                default: throw new ArgumentOutOfRangeException();
            }
        }

        private RawValue DuplicateValueList(IEnumerable<RawValue> values)
        {
            // The query is deferred, so elements are duplicated, and nested lists recursed into,
            // only when CreateValueFromList enumerates them.
            var copied = from v in values
                         select DuplicateValue(v);
            return RuntimeValueProxy.Proxy.CreateValueFromList(copied);
        }
    }
}
