/*
 * Describes how a named processor is deployed: its queue name, dequeue pattern, correlation,
 * instance count, target environment and target machine, plus a free-text description.
 */
namespace Sollavo.Aldeno.Core.DataModel
{
    public class TransactionProcessorDeploymentInfo
    {
        public virtual int Id
        {
            get;
            set;
        }

        public virtual string ProcessorName
        {
            get;
            set;
        }

        public virtual string QueueName
        {
            get;
            set;
        }

        public virtual string DequeuePattern
        {
            get;
            set;
        }

        public virtual string Correlation
        {
            get;
            set;
        }

        /// <summary>
        /// A plain int with no check, so zero or negative counts are accepted by this class.
        /// </summary>
        public virtual int InstanceCount
        {
            get;
            set;
        }

        public virtual string TargetEnvironment
        {
            get;
            set;
        }

        public virtual string TargetMachine
        {
            get;
            set;
        }

        public virtual string Description
        {
            get;
            set;
        }
    }
}
