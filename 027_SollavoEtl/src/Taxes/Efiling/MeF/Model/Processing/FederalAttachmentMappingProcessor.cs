/*
 * Maps the three ETL system attachment slots, type, description and location, to the matching
 * BinaryAttachment elements under Return/ReturnData. It is exported once for each target name in
 * its FactoryNameId metadata. AddBindingsToPool marks the repeating segments on both sides of each
 * binding and adds the three bindings to the federal pool. Process then registers that pool in the
 * context under its pool name, runs the pool's element processor over the context's original data
 * set, and appends the results to the incoming set.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Sollavo.Etl.Processing;
using Sollavo.Etl.Storage;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Processing
{
    /// <summary>
    /// Injector class for mapping the Federal Attachment elements so that they maybe included in the variable map
    /// </summary>
    [Export(typeof(IAttachmentMappingProcessor))]
    [ExportMetadata("FactoryNameId", "MEF.US", IsMultiple = true)]
    [ExportMetadata("FactoryNameId", "MEF.US.AX", IsMultiple = true)]
    [ExportMetadata("FactoryNameId", "MEF.US.1040A", IsMultiple = true)]
    [ExportMetadata("FactoryNameId", "MEF.US.1040EZ", IsMultiple = true)]
    [ExportMetadata("FactoryNameId", "MEF.US.1040NR", IsMultiple = true)]
    [ExportMetadata("FactoryNameId", "MEF.US.1040SSPR", IsMultiple = true)]
    [ExportMetadata("FactoryNameId", "MEF.SS", IsMultiple = true)]
    [ExportMetadata("FactoryNameId", "MEF.CC", IsMultiple = true)]
    [ExportMetadata("FactoryNameId", "MEF.PP", IsMultiple = true)]
    [ExportMetadata("FactoryNameId", "MEF.FF", IsMultiple = true)]
    [ExportMetadata("FactoryNameId", "MEF.EE", IsMultiple = true)]
    [ExportMetadata("FactoryNameId", "MEF.GG", IsMultiple = true)]
    [ExportMetadata("FactoryNameId", "MEF.XX", IsMultiple = true)]
    [ExportMetadata("FactoryNameId", "MEF.US.990EZ", IsMultiple = true)]
    [ExportMetadata("FactoryNameId", "MEF.US.990PF", IsMultiple = true)]
    [ExportMetadata("FactoryNameId", "MEF.MM", IsMultiple = true)]
    public class FederalAttachmentMappingProcessor : AttachmentMappingProcessorBase
    {
        public override void AddBindingsToPool()
        {
            // Index 2 picks the Attachment segment of the system slot and the BinaryAttachment
            // segment of the return slot, the segments allowed to repeat.
            SetupMetadata(_typeBinding.Source[2]);
            SetupMetadata(_typeBinding.Destination[2]);
            
            SetupMetadata(_descBinding.Source[2]);
            SetupMetadata(_descBinding.Destination[2]);

            SetupMetadata(_locationBinding.Source[2]);
            SetupMetadata(_locationBinding.Destination[2]);

            LocalPool.Add(_typeBinding);
            LocalPool.Add(_descBinding);
            LocalPool.Add(_locationBinding);
        }


        #region Bindings
        private readonly Binding _typeBinding = new Binding(
            DataSlot.Parse(EtlSystemAttachmentType),
            DataSlot.Parse("Return/ReturnData/BinaryAttachment/DocumentTypeCd"),
            null,
            null);

        private readonly Binding _descBinding = new Binding(
            DataSlot.Parse(EtlSystemAttachmentDescription),
            DataSlot.Parse("Return/ReturnData/BinaryAttachment/Desc"),
            null,
            null);

        private readonly Binding _locationBinding = new Binding(
            DataSlot.Parse(EtlSystemAttachmentLocation),
            DataSlot.Parse("Return/ReturnData/BinaryAttachment/AttachmentLocationTxt"),
            null,
            null);


        #endregion

        public override string Name => "FederalAttachmentMappingProcessor";

        public override IDataElementSet Process(IDataElementProcessorContext context, IDataElementSet data)
        {
            IItemRepository<string, IBindingPool> bindings = context.Bindings;
            // The pool is added only when missing, so repeated Process calls on one context share
            // a single registration.
            if (!bindings.Keys.Contains(PoolName))
                bindings.Add(PoolName, LocalPool);
            
            // Runs over the context's original data set, not the data argument; the elements it
            // produces are appended to data, which is then returned.
            IDataElementSet Return = Processor.Process(context, context.OriginalDataSet);
            Return.Elements.ForEach(data.Add);
            return data;
        }
    }
}
