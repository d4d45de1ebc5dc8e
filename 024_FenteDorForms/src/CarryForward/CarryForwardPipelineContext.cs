/*
 * Holds the state that carry-forward steps share during a pipeline run: the prior-year data set by
 * the caller, the converted data the steps fill, and the binder type chosen for the mapping
 * lookup.
 */
using FenteDor.Forms.Core;
using FenteDor.Forms.Serialization;

namespace FenteDor.Forms.CarryForward
{
	public class CarryForwardPipelineContext : PipelineContext
	{
		private BinderSerializationData _priorData;
		/// <summary>
		/// Created non-null and exposed without a setter, so steps add forms and entries to this
		/// one instance and the caller reads it after Run.
		/// </summary>
		private BinderSerializationData _convertedData = new BinderSerializationData();
		/// <summary>
		/// Stays Return unless the caller sets BinderType before running; it selects which mapping
		/// resource the step loads.
		/// </summary>
		private CarryForwardBinderType binderType = CarryForwardBinderType.Return;

		/// <summary>
		/// Data to use as "source" from prior tax year
		/// </summary>
		public BinderSerializationData PriorData
		{
			get { return this._priorData; }
			set { this._priorData = value; }
		}

		/// <summary>
		/// Converted data
		/// </summary>
		public BinderSerializationData ConvertedData
		{
			get { return this._convertedData; }
		}

		public CarryForwardBinderType BinderType
		{
			get { return binderType; }
			set { binderType = value; }
		}
	}

}
