/*
 * Adds three fixed bindings to a local state pool. They map the system attachment type,
 * description and location onto the type, description and link fields of the business entity's
 * AttachmentLink. AddBindingsToPool sets up metadata and fills the pool. Process registers that
 * pool in the context if its name is absent, runs the state processor over the original data set,
 * and appends the resulting elements to the incoming set.
 */
using Sollavo.Etl.Processing;
using Sollavo.Etl.Storage;
using System;
using System.Linq;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Processing.Custom
{
    /// <summary>
    /// Maps the system attachment data onto the attachment links of the Florida business return.
    /// </summary>
    public class FloridaBusinessAttachmentProcessor : AttachmentMappingProcessorBase
    {
        readonly Binding statetypeBinding = new Binding(DataSlot.Parse("ETL/System/Attachment/Type"), DataSlot.Parse("ReturnDataState/BusinessEntity/AttachmentLink/TypeAttachment"));
        readonly Binding statedescBinding = new Binding(DataSlot.Parse("ETL/System/Attachment/Description"), DataSlot.Parse("ReturnDataState/BusinessEntity/AttachmentLink/Description"));
        readonly Binding statelocationBinding = new Binding(DataSlot.Parse("ETL/System/Attachment/Location"), DataSlot.Parse("ReturnDataState/BusinessEntity/AttachmentLink/LinkToAttachment"));

        public override void AddBindingsToPool()
        {
            // Metadata is set up on the third source segment and the third destination segment of
            // each binding, Attachment and AttachmentLink.
            SetupMetadata(statetypeBinding.Source[2]);
            SetupMetadata(statetypeBinding.Destination[2]);
            SetupMetadata(statedescBinding.Source[2]);
            SetupMetadata(statedescBinding.Destination[2]);
            SetupMetadata(statelocationBinding.Source[2]);
            SetupMetadata(statelocationBinding.Destination[2]);


            LocalStatePool.Add(statetypeBinding);
            LocalStatePool.Add(statedescBinding);
            LocalStatePool.Add(statelocationBinding);

        }

        public override string Name
        {
            get { return "FloridaBusinessAttachmentProcessor"; }

        }

        public override IDataElementSet Process(IDataElementProcessorContext context, IDataElementSet data)
        {
            IItemRepository<string, IBindingPool> myPools = context.Bindings;
            // The pool is added only when no pool with this name exists, so an already registered
            // pool of that name is kept.
            if (!myPools.Keys.Contains(StatePoolName))
            {
                myPools.Add(StatePoolName, this.LocalStatePool);
            }

            // The state processor reads context.OriginalDataSet, not the data argument, so
            // elements added to data by earlier steps are not its input.
            IDataElementSet l = Stateprocessor.Process(context, context.OriginalDataSet);
            // Results are appended to the caller's set, which is returned itself rather than a new
            // set.
            l.Elements.ForEach(data.Add);

            return data;
        }
    }
}
