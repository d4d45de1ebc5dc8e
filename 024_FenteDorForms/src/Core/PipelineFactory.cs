using System;
using System.Collections.Generic;

namespace FenteDor.Forms.Core
{
	/// <summary>
	/// PipelineFactory is used to create custom pipeline implementations.
	/// </summary>
	/// <remarks>
	/// <para>
	/// A <see cref="PipelineFactory"/> enables a consumer to replace or extend the default
	/// implementation of a Pipeline. If additional Pipeline are required, the PipelineFactory allows
	/// a new pipeline type to be created, and an arbitrary number of
	/// Pipline steps to be added in any order.
	/// </para>
	/// <para>
	/// The <see cref="PipelineFactory" />'s purpose is to configure the steps
	/// that make up the steps that make up the pipeline type. The factory can
	/// be used repeatedly to create a fully configured instance of the pipeline.
	/// </para>
	/// <para>
	/// The <see cref="PipelineFactory" /> must be started with an initial pipeline
	/// type and a unique name, when defined the factory is creted. Then the
	/// AddStep method is called for each step
	/// that will be added to the pipeline. The step names must be unique with respect
	/// to other step names. CreatePipelineInstance can then be called many times
	/// to create pipeline instances that are fully configured pipelines.
	/// </para>
	/// </remarks>
	public sealed class PipelineFactory
	{
		#region Private Members

		/// <summary>
		/// Steps are stored twice. The dictionary gives case-insensitive lookup by name, and the
		/// list keeps insertion order, which decides the order steps are added to each instance.
		/// Every change must update both.
		/// </summary>
		private NameTypeInfo _pipelineInfo;

		private Dictionary<string, NameTypeInfo> _stepsByName = new Dictionary<string, NameTypeInfo>(StringComparer.InvariantCultureIgnoreCase);

		private List<NameTypeInfo> _steps = new List<NameTypeInfo>();

		#endregion // Private Members

		#region Constructors

		/// <summary>
		/// Constructor for PipelineFactory.
		/// </summary>
		/// <param name="name">The name of the pipeline being created.</param>
		/// <param name="typeName">The assembly qualified name of the pipeline
		/// type to be created.</param>
		public PipelineFactory(string name, string typeName)
		{
			_pipelineInfo = new NameTypeInfo(name, typeName);
		}

		/// <summary>
		/// Constructor for PipelineFactory.
		/// </summary>
		/// <param name="name">The name of the pipeline being created.</param>
		/// <param name="type">The type of the pipeline to be created.</param>
		public PipelineFactory(string name, Type type)
		{
			_pipelineInfo = new NameTypeInfo(name, type);
		}

		#endregion Constructors

		#region Private Methods

		private void AddStep(NameTypeInfo stepInfo)
		{
			// The dictionary is added to first, so a duplicate name throws ArgumentException
			// before the list changes.
			_stepsByName.Add(stepInfo.Name, stepInfo);
			_steps.Add(stepInfo);
		}

		private void ReplaceStep(NameTypeInfo stepInfo)
		{
			// Throws KeyNotFoundException when no step has this name. The replacement keeps the
			// original step's position in the list.
			NameTypeInfo originalInfo = _stepsByName[stepInfo.Name];

			_stepsByName[stepInfo.Name] = stepInfo;
			_steps[_steps.IndexOf(originalInfo)] = stepInfo;
		}

		#endregion // Private Method

		#region Public Properties

		/// <summary>
		/// The name of the pipeline.
		/// </summary>
		public string Name
		{
			get
			{
				return _pipelineInfo.Name;
			}
		}

		#endregion Public Properties

		#region Public Methods

		/// <summary>
		/// AddStep is used to add a new pipeline step.
		/// </summary>
		/// <param name="stepName">The name of the step being added. The name must
		/// not match the name of an existing step.</param>
		/// <param name="typeName">The assembly qualified name of the type to be
		/// created for this step.</param>
		public void AddStep(string stepName, string typeName)
		{
			AddStep(new NameTypeInfo(stepName, typeName));
		}

		/// <summary>
		/// AddStep is used to add a new pipeline step.
		/// <see cref="Clear"/> to remove all pipeline steps prior to adding a new step.
		/// </summary>
		/// <param name="stepName">The name of the step being added. The name must
		/// not match the name of an existing step.</param>
		/// <param name="type">The type to be created for this pipeline step.</param>
		public void AddStep(string stepName, Type type)
		{
			AddStep(new NameTypeInfo(stepName, type));
		}

		/// <summary>
		/// ReplaceStep is used to replace any of the existing pipeline steps.
		/// </summary>
		/// <param name="stepName">The name of the step being added or extended. The
		/// name must match the name of an existing step.</param>
		/// <param name="typeName">The assembly qualified name of the type to be
		/// created for this step.</param>
		public void ReplaceStep(string stepName, string typeName)
		{
			ReplaceStep(new NameTypeInfo(stepName, typeName));
		}

		/// <summary>
		/// ReplaceStep is used to replace any of the existing pipeline steps.
		/// </summary>
		/// <param name="stepName">The name of the step being added or extended. The
		/// name must match the name of an existing step.</param>
		/// <param name="type">The type to be created for this pipeline step.</param>
		public void ReplaceStep(string stepName, Type type)
		{
			ReplaceStep(new NameTypeInfo(stepName, type));
		}

		/// <summary>
		/// Used to remove all pipeline steps.
		/// </summary>
		public void Clear()
		{
			_stepsByName.Clear();
			_steps.Clear();
		}

		/// <summary>
		/// RemoveStep is used to remove a step from the pipeline.
		/// </summary>
		/// <param name="stepName">The name of the step to remove.</param>
		public void RemoveStep(string stepName)
		{
			// Removing an unknown name does nothing.
			if (!_stepsByName.ContainsKey(stepName))
			{
				return;
			}

			NameTypeInfo pipelineInfo = _stepsByName[stepName];

			_stepsByName.Remove(stepName);
			_steps.Remove(pipelineInfo);
		}

		/// <summary>
		/// Creates a new instance of the pipeline that can be used. Each
		/// call to CreatePipelineInstance yields a new fully
		/// configured instance of the pipeline type that may be used in completely
		/// isolated from the previously created instance.
		/// </summary>
		/// <typeparam name="TPipeline">The type of the pipeline for this
		/// PipelineFactory </typeparam>
		/// <returns>An instance of the base pipeline type.</returns>
		public TPipeline CreatePipelineInstance<TPipeline>()
		{
			// The pipeline type must implement IPipelineBuilder and have a public parameterless
			// constructor; each step type needs one too.
			IPipelineBuilder pipeline = (IPipelineBuilder)Activator.CreateInstance(_pipelineInfo.Type);

			pipeline.SetName(this.Name);

			foreach (NameTypeInfo typeInfo in _steps)
			{
				pipeline.AddStep(Activator.CreateInstance(typeInfo.Type));
			}

			// The cast through object lets any TPipeline compile; a mismatched type fails only at
			// run time with InvalidCastException.
			return (TPipeline)(object)pipeline;
		}

		#endregion // Public Methods

		#region Inner Classes

		/// <summary>
		/// Holds either a Type or an assembly-qualified type name. The name is resolved lazily on
		/// first use and cached.
		/// </summary>
		private class NameTypeInfo
		{
			#region Private Members

			private string _name = string.Empty;

			private string _typeName = string.Empty;

			private Type _type;

			#endregion // Private Members

			#region Constructors

			public NameTypeInfo(string name, string typeName)
			{
				_name = name;
				_typeName = typeName;
			}

			public NameTypeInfo(string name, Type type)
			{
				_name = name;
				_type = type;
			}

			#endregion Constructors

			#region Public Properties

			public string Name
			{
				get
				{
					return _name;
				}
			}

			public Type Type
			{
				get
				{
					if (_type == null)
					{
						// Type.GetType returns null for an unresolvable name, and
						// Activator.CreateInstance then throws ArgumentNullException.
						_type = Type.GetType(_typeName);
					}
					return _type;
				}
			}

			#endregion Public Properties
		}

		#endregion // Inner Classes
	}
}
