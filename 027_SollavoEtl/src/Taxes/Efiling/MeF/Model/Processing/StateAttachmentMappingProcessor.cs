/*
 * Maps the three ETL system attachment slots to BinaryAttachment elements under ReturnState, using
 * the state pool and state processor from the base class. It carries no export, and
 * AttachmentMappingProcessorFactory creates it directly as the MEF.STATE fallback. Process
 * registers the state pool when absent and appends the state processor's output to the incoming
 * set.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Sollavo.Etl.Processing;
using Sollavo.Etl.Storage;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Processing
{
    public class StateAttachmentMappingProcessor: AttachmentMappingProcessorBase
    {
        public override void AddBindingsToPool()
        {
            SetupMetadata(statetypeBinding.Source[2]);
            // In the ReturnState paths BinaryAttachment is segment 1, one level higher than in the
            // federal Return/ReturnData paths, so index 1 is used here.
            SetupMetadata(statetypeBinding.Destination[1]);

            SetupMetadata(statedescBinding.Source[2]);
            SetupMetadata(statedescBinding.Destination[1]);

            SetupMetadata(statelocationBinding.Source[2]);
            SetupMetadata(statelocationBinding.Destination[1]);

            LocalStatePool.Add(statetypeBinding);
            LocalStatePool.Add(statedescBinding);
            LocalStatePool.Add(statelocationBinding);
        }
        

        #region Bindings
        private readonly Binding statetypeBinding = new Binding(
            DataSlot.Parse(EtlSystemAttachmentType),
            DataSlot.Parse("ReturnState/BinaryAttachment/DocumentTypeCd"),
            null,
            null);

        private readonly Binding statedescBinding = new Binding(
            DataSlot.Parse(EtlSystemAttachmentDescription),
            DataSlot.Parse("ReturnState/BinaryAttachment/Desc"),
            null,
            null);

        private readonly Binding statelocationBinding = new Binding(
            DataSlot.Parse(EtlSystemAttachmentLocation),
            DataSlot.Parse("ReturnState/BinaryAttachment/AttachmentLocationTxt/"),
            null,
            null);
        #endregion

        public override string Name => "StateAttachmentMappingProcessor";

        public override IDataElementSet Process(IDataElementProcessorContext context, IDataElementSet data)
        {
            IItemRepository<string, IBindingPool> bindings = context.Bindings;
            // Registered only when absent, so the same context never receives the state pool
            // twice.
            if (!bindings.Keys.Contains(StatePoolName))
                bindings.Add(StatePoolName, LocalStatePool);

            IDataElementSet Return = Stateprocessor.Process(context, context.OriginalDataSet);
            // Output is appended to data, which is also the return value.
            Return.Elements.ForEach(data.Add);
            return data;
        }
    }
}
