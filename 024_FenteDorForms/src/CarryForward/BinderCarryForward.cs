using System;
using System.Runtime.Serialization;
using FenteDor.Forms.Engine;
using FenteDor.Forms.Serialization;
using FenteDor.Forms.StaticData;

namespace FenteDor.Forms.CarryForward
{
	/// <summary>
	/// Contains carry forward functionality for the Binder
	/// </summary>
	public sealed class BinderCarryForward
	{
		/// <summary>
		/// Appended to the prior data's package name to form the package-specific pipeline name.
		/// For example, package "Abc" gives "Abc.CarryForwardPipeline".
		/// </summary>
		private const string CarryForwardPipelineNameExtension = ".CarryForwardPipeline";

		private static CarryForward.CarryForwardPipeline GetPipeline(string name)
		{
			return Core.Pipelines.GetPipeline<CarryForward.CarryForwardPipeline>(name);
		}

		private static string GetPipelineNameForData(BinderSerializationData priorYearData)
		{
			return priorYearData.PackageName + CarryForwardPipelineNameExtension;
		}

		/// <summary>
		/// Loads a binder from the specified stream and updates the data to be valid for the current tax year.
		/// </summary>
		/// <param name="stream">Stream containing carry forward data</param>
		/// <param name="formatter">IFormatter used to decode the carry forward data</param>
		/// <param name="loadContext">Context in which this binder should be loaded</param>
		/// <param name="binderType">The binder type that is being carried forward</param>
		/// <returns>A populated binder</returns>
		public static Binder Load(System.IO.Stream stream, IFormatter formatter, BinderLoadContext loadContext, CarryForward.CarryForwardBinderType binderType)
		{
			// Passes an empty pipeline name, so the choice of pipeline rests on the fallbacks in
			// the overload below.
			return Load(stream, formatter, loadContext, string.Empty, binderType);
		}

		/// <summary>
		/// Loads a binder from the specified stream and updates the data to be valid for the current tax year.
		/// </summary>
		/// <param name="stream">Stream containing carry forward data</param>
		/// <param name="formatter">IFormatter used to decode the carry forward data</param>
		/// <param name="loadContext">Context in which this binder should be loaded</param>
		/// <param name="pipelineName">Name of the pipeline to use for processing data. This can be null or empty in which case a name will be synthesized based
		/// on other information.</param>
		/// <param name="binderType">The binder type that is being carried forward</param>
		/// <returns>A populated binder</returns>
		public static Binder Load(System.IO.Stream stream, IFormatter formatter, BinderLoadContext loadContext, string pipelineName, CarryForward.CarryForwardBinderType binderType)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");

			if (formatter == null)
				throw new ArgumentNullException("formatter");

			if (loadContext == null)
				throw new ArgumentNullException("loadContext");

			// Deserialize the binder
			formatter.Context = new StreamingContext(StreamingContextStates.Persistence, loadContext);
			// The streaming context assigned above must be set before this call. A stream whose
			// root object is not BinderSerializationData fails this cast with
			// InvalidCastException.
			BinderSerializationData priorYearData = (BinderSerializationData)formatter.Deserialize(stream);

			// Lookup order is the explicit name, then the package-specific name, then the default
			// name. The first registered pipeline wins.
			CarryForward.CarryForwardPipeline pipeline = GetPipeline(pipelineName);

			// try to find a pipeline to use for the carry forward operation
			// first attempt to find one named after the package that produced the data
			if (pipeline == null)
				pipeline = GetPipeline(GetPipelineNameForData(priorYearData));

			if (pipeline == null)
				pipeline = GetPipeline(CarryForward.CarryForwardPipeline.DefaultPipelineName);

			// Reached only when none of the three names is registered, including the default.
			if (pipeline == null)
				throw new CarryForward.CarryForwardException(Properties.Resources.ProformaDefaultPipelineNotFound);

			CarryForward.CarryForwardPipelineContext context = pipeline.CreateContext();
			context.BinderType = binderType;
			context.PriorData = priorYearData;

			pipeline.Run(context);

			// The result is built from ConvertedData, which the pipeline steps filled. The
			// deserialized prior data is not returned.
			return context.ConvertedData.GetPopulatedBinder(loadContext, true);
		}
	}
}
