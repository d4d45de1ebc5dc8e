/*
 * Defines the pipeline type used for carry forward and registers a default factory named
 * "Default.CarryForwardPipeline", holding one CarryForwardPipelineStep, unless a pipeline of that
 * name already exists after configuration loads.
 */
using FenteDor.Forms.Core;
using FenteDor.Forms.Engine;
using FenteDor.Forms.Serialization;

namespace FenteDor.Forms.CarryForward
{
	public class CarryForwardPipeline : Pipeline<CarryForwardPipelineContext>
	{
		public const string DefaultPipelineName = "Default.CarryForwardPipeline";

		public static void Register()
		{
			if (Pipelines.PipelineExists(DefaultPipelineName))
				return;

			PipelineFactory factory = new PipelineFactory(DefaultPipelineName, typeof (CarryForwardPipeline));
			factory.AddStep("one", typeof (CarryForwardPipelineStep));

			Pipelines.AddPipelineFactory(factory);
		}
	}
}
