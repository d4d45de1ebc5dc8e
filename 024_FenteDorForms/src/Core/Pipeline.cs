using System;
using System.Collections.Generic;

namespace FenteDor.Forms.Core
{
    /// <summary>
    /// Contract for implementing IOC containers to build pipelines
    /// </summary>
	public interface IPipelineBuilder
	{
		/// <summary>
		/// Contract for assigning a name to a pipeline
		/// </summary>
		/// <param name="name">Name to assign</param>
		void SetName(string name);

		/// <summary>
		/// Contract for adding steps to the pipeline at build time
		/// </summary>
		/// <param name="step">Step to add</param>
		void AddStep(object step);
	}

    /// <summary>
    /// Class representing a carry forward or other "pipeline" of operations
    /// </summary>
    public abstract class Pipeline<T> : IPipelineBuilder where T : PipelineContext, new()
    {
		/// <summary>
		/// Steps run in the order they were added.
		/// </summary>
		private List<IPipelineStep<T>> _steps = new List<IPipelineStep<T>>();
		/// <summary>
		/// Stays "UNKNOWN" until a name is assigned, and appears in PipelineException messages.
		/// </summary>
		private string _name = "UNKNOWN";

        /// <summary>
        /// Create a new instance
        /// </summary>
		protected Pipeline()
		{
		}

		/// <summary>
		/// Name of this pipeline
		/// </summary>
		public string Name
		{
			get { return this._name; }
			set { this._name = value; }
		}

        /// <summary>
        /// Create a new instance of PipelineContext corresponding to this Pipeline
        /// </summary>
        /// <returns>Newly created Context</returns>
		public virtual T CreateContext()
		{
			// The new() constraint on T is what allows this default construction.
			return new T();
		}

        /// <summary>
        /// Add a step to this pipeline.  Called by IOC container
        /// </summary>
        /// <param name="step"></param>
		internal void AddStep(IPipelineStep<T> step)
		{
            this._steps.Add(step);
		}

        /// <summary>
        /// Run this pipeline with the specified context
        /// </summary>
        /// <param name="context">Context object which will contain interim results from any pipeline step</param>
        /// <returns>Context updated by the pipeline that was run</returns>
		public T Run(T context)
		{
			foreach (IPipelineStep<T> step in this._steps)
			{
				try
				{
					// Cancel is checked only after a step finishes. Setting it skips the remaining
					// steps, and the context is still returned.
					step.Execute(context);

					if (context.Cancel)
						break;
				}
				catch (Exception e)
				{
					// Any exception from a step is wrapped, with the original kept as
					// InnerException.
					throw new PipelineException("Error while processing pipeline {0}", e, this.Name);
				}
			}

			return context;
		}

		/* Explicit implementation to hide confusion here */
		void IPipelineBuilder.AddStep(object step)
		{
			// Throws InvalidCastException if the object is not an IPipelineStep of this context
			// type.
			this.AddStep((IPipelineStep<T>)step);
		}

		void IPipelineBuilder.SetName(string name)
		{
			this.Name = name;
		}
    }
}
