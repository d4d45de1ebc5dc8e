/*
 * Supplies shared state for attachment mapping processors: one binding pool with its element
 * processor for federal bindings, and another pair for state bindings, along with the ETL system
 * slot paths the bindings use. Subclasses fill their pool in AddBindingsToPool and register it in
 * the context during Process.
 */
using System;
using Sollavo.Core.Metadata;
using Sollavo.Core.Values;
using Sollavo.Etl.Model.Values;
using Sollavo.Etl.Processing;
using Sollavo.Etl.Storage;
using Sollavo.Etl.Taxes.Efiling.MeF.Model.Values;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Processing
{
    public abstract class AttachmentMappingProcessorBase : IAttachmentMappingProcessor
    {
        protected const string EtlSystemAttachmentType = "ETL/System/Attachment/Type";
        protected const string EtlSystemAttachmentDescription = "ETL/System/Attachment/Description";
        protected const string EtlSystemAttachmentLocation = "ETL/System/Attachment/Location";
        protected readonly IBindingPool LocalPool = new BindingPool(PoolName);
        /// <summary>
        /// Each element processor is built with the same name as its pool and filters on
        /// IsEtlSystemElement.
        /// </summary>
        protected readonly IDataElementProcessor Processor = new BindingPoolDataElementProcessor(PoolName, e => e.IsEtlSystemElement);
        protected readonly IBindingPool LocalStatePool = new BindingPool(StatePoolName);
        protected readonly IDataElementProcessor Stateprocessor = new BindingPoolDataElementProcessor(StatePoolName ,e => e.IsEtlSystemElement);

        /// <summary>
        /// The field initializers above use these constants; const values are fixed at compile
        /// time, so declaring them after the fields is harmless.
        /// </summary>
        protected const string PoolName = "$$MeF.local$$";
        protected const string StatePoolName = "$$MeF.state.local$$";

        public abstract void AddBindingsToPool();

        public abstract string Name { get; }

        public string FederalPoolId => PoolName;

        public IBindingPool FederalPool => LocalPool;

        public abstract IDataElementSet Process(
            IDataElementProcessorContext context,
            IDataElementSet data);

        public string StatePoolId => StatePoolName;

        public IBindingPool StatePool => LocalStatePool;

        /// <summary>
        /// Subclasses call this on the Attachment and BinaryAttachment segments of each binding,
        /// letting those segments repeat.
        /// </summary>
        public void SetupMetadata(IHasMetadata segment) {
            segment.Metadata.SetValue(StandardMetadata.DataSlotSegmentAllowsMultiple, Variant.Create(true));
        }
    }
}
