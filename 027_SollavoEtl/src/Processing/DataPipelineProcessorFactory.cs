/*
 * Builds the chain of processors that maps data elements through named binding pools. The default
 * factory creates one binding-pool step per binding name of the target and wraps them in a
 * composite step. The composite feeds each step's output into the next and times each step. The
 * context carries the target name, session, original data set and serialization options, and
 * fetches the binding-pool repository from the session engine. Each binding-pool step filters the
 * incoming set, by default dropping ETL system elements, then hands it to a slot-mapping processor
 * built from the pool named by that step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Sollavo.Core;
using Sollavo.Core.Diagnostics;
using Sollavo.Etl.EtlExtension;
using Sollavo.Etl.EtlExtension.Metadata;
using Sollavo.Etl.Processing.Visitors;
using Sollavo.Etl.Storage;
using Sollavo.Etl.Model;

namespace Sollavo.Etl.Processing
{
	public class DefaultDataElementProcessorFactory : IDataElementProcessorFactory
	{
		public IDataElementProcessor Create(IEtlSession session, IEtlTarget target, ISerializationFormat format)
		{
			// The composite materializes this projection with ToList, so exactly one step exists
			// per binding name, run in BindingNames order; a target with no binding names yields a
			// composite that returns its input unchanged.
			var steps = target.BindingNames.Select(bnd => (IDataElementProcessor)new BindingPoolDataElementProcessor(bnd));
			return new CompositeDataElementProcessor(steps);
		}
	}

	public class DelegateDataElementProcessorFactory : IDataElementProcessorFactory
	{
		readonly Func<IEtlSession, IEtlTarget, IDataElementProcessor> _factoryFunc;
		public DelegateDataElementProcessorFactory(Func<IEtlSession, IEtlTarget, IDataElementProcessor> factoryFunc)
		{
			_factoryFunc = factoryFunc;
		}

		public IDataElementProcessor Create(IEtlSession session, IEtlTarget target, ISerializationFormat format)
		{
			// Only the session and target reach the delegate; the serialization format is not
			// passed on.
			return _factoryFunc(session, target);
		}
	}

	public class DataElementProcessorContext : IDataElementProcessorContext
	{
		public DataElementProcessorContext(string targetName, IEtlSession session, IDataElementSet originalDataSet, Options serializationOptions)
		{
			TargetName = targetName;
			SerializationOptions = serializationOptions;
			Session = session;
			OriginalDataSet = originalDataSet;
		}

		public IEtlSession Session { get; private set; }

		public IItemRepository<string, IBindingPool> Bindings
		{
			get
			{
				// The repository is requested from the engine on every read, under the service key
				// "Default", so nothing is cached in the context.
				return Session.Engine.GetService<IItemRepository<string, IBindingPool>>("Default");
			}
		}

		public IDataElementSet OriginalDataSet { get; private set; }

		public string TargetName { get; private set; }


		public Options SerializationOptions { get; private set; }
	}

	public class RuntimeDataElementProcessor : IDataElementProcessor
	{
		public string Name { get { return "RuntimeDataElementProcessor"; } }

		public IDataElementSet Process(IDataElementProcessorContext context, IDataElementSet data)
		{
			// Pass-through step: the input set is returned as is.
			return data;
		}
	}

	public class CompositeDataElementProcessor : IDataElementProcessor
	{
		readonly IList<IDataElementProcessor> _steps;
		private static readonly ILog Log = LogFactory.GetCurrentClassLogger();

		public CompositeDataElementProcessor(IEnumerable<IDataElementProcessor> steps)
		{
			_steps = steps.ToList();
		}

		#region IDataElementProcessor Members

		public string Name { get { return GetType().Name; } }

		public IDataElementSet Process(IDataElementProcessorContext context, IDataElementSet data)
		{
			// Aggregate seeds with the incoming set and hands each step the previous step's
			// result, so the order of _steps is the order of processing. With no steps the input
			// comes back unchanged.
			return _steps.Aggregate(data, (current, step) =>
												{
													// The timing scope ends when the step's Process call
													// returns, and the elapsed time is reported under
													// the step's Name.
													using (Measure.TimeAndReport(Log, step.Name))
													{
														return step.Process(context, current);
													}
												});
		}

		#endregion
	}

	public class BindingPoolDataElementProcessor : IDataElementProcessor
	{
		private readonly string _bindingName;
		private readonly Func<IDataElement, bool> _filter;
		private static readonly ILog Log = LogFactory.GetCurrentClassLogger();

		public BindingPoolDataElementProcessor(string bindingName, Func<IDataElement, bool> filter)
		{
			_bindingName = bindingName;
			_filter = filter;
		}

		/// <summary>
		/// The default filter keeps only elements whose IsEtlSystemElement is false.
		/// </summary>
		public BindingPoolDataElementProcessor(string bindingName)
			: this(bindingName, e => !e.IsEtlSystemElement)
		{
		}

		#region IDataElementProcessor Members

		public virtual string Name { get { return "DataElementMapping"; } }

		public IDataElementSet Process(IDataElementProcessorContext context, IDataElementSet data)
		{
			// The pool is looked up by name on each call, so a pool replaced in the repository is
			// picked up by the next Process.
			var bp = context.Bindings.GetItem(_bindingName);
			var dataPipeline = new DataSlotMappingElementProcessor(bp);
			var filtered = new FilteringDataElementSet(data, _filter);
			return dataPipeline.Process(context, filtered);
		}
		#endregion

		/// <summary>
		/// Writes a trace entry and returns the destination element unchanged, so it can be placed
		/// inside a mapping expression.
		/// </summary>
		protected static IDataElement LogSlotInformation(IDataElement source,
															  IDataElement destinationElement)
		{
			Log.Trace("SRC:{0} DEST:{1} VALUE:{2}", source.Slot, destinationElement.Slot,
							   destinationElement.Value);
			return destinationElement;
		}
	}
}
