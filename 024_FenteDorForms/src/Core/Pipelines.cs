/*
 * Keeps a process-wide, case-insensitive registry of named pipeline factories. Every public member
 * first makes sure configuration has been loaded once, under a lock, by initializing assemblies
 * and reading the "FenteDor.Forms/pipelines" section. XML pipeline elements create a factory or
 * extend one already present through add, remove, replace and clear steps, and code may add or
 * overwrite factories with AddPipelineFactory. GetPipeline returns a new instance from the named
 * factory, or the default value when the name is unknown.
 */
namespace FenteDor.Forms.Core {
	using System;
	using System.Collections.Generic;
	using System.Configuration;
	using System.Globalization;
	using System.Runtime.Serialization;
	using System.Xml;
	using System.Xml.XPath;
	using FenteDor.Core;

	/// <summary>
	/// Registry of named pipeline factories, filled lazily from the "FenteDor.Forms/pipelines"
	/// configuration section on first use by any public member.
	/// </summary>
	public class Pipelines
	{
		private static bool _configProcessed;
		private static void LoadStepsFromXml(XmlNode node, PipelineFactory factory)
		{
			string name;
			string type;
			// Children are applied in document order, so a "clear" wipes the steps added before it
			// but keeps those added after it; other element names are ignored.
			foreach (XmlNode child in node.ChildNodes)
				switch (child.Name)
				{
					case "add":
						name = ConfigurationHelper.GetAttributeValue(child, "name", true);
						type = ConfigurationHelper.GetAttributeValue(child, "type", true);
						factory.AddStep(name, type);
						break;
					case "remove":
						name = ConfigurationHelper.GetAttributeValue(child, "name", true);
						factory.RemoveStep(name);
						break;
					case "replace":
						name = ConfigurationHelper.GetAttributeValue(child, "name", true);
						type = ConfigurationHelper.GetAttributeValue(child, "type", true);
						factory.ReplaceStep(name, type);
						break;
					case "clear":
						factory.Clear();
						break;
				}
		}

		internal void LoadValuesFromConfigurationXml(XmlNode node)
		{
			string name;
			PipelineFactory factory;
			foreach (XmlNode child in node.ChildNodes)
				if (child.Name == "pipeline")
				{
					name = ConfigurationHelper.GetAttributeValue(child, "name", true);
					// A second pipeline element with the same name adds to the existing factory's
					// steps, and its type attribute is not read.
					if (!_pipelines.ContainsKey(name))
					{
						factory = new PipelineFactory(name, ConfigurationHelper.GetAttributeValue(child, "type", true));
						_pipelines.Add(factory.Name, factory);
					}
					else
						factory = _pipelines[name];
					LoadStepsFromXml(child, factory);
				}
		}
		/// <summary>
		/// Public members check the flag without the lock, and this method checks it again inside
		/// the lock, so concurrent first callers load configuration only once.
		/// </summary>
		private static void LoadConfig()
		{
			lock (_loadConfigSync)
			{
				if (_configProcessed)
					return;

				AssemblyInitializer.Load();

				// The returned section object is discarded, so any registration has to happen
				// while the section is being read.
				ConfigurationManager.GetSection("FenteDor.Forms/pipelines");
				// Set only after loading finishes; if GetSection throws, the flag stays false and
				// the next call tries again.
				_configProcessed = true;
			}
		}

		/// <summary>
		/// Names compare ignoring case under the invariant culture, so
		/// "default.carryforwardpipeline" finds the default factory.
		/// </summary>
		private static Dictionary<string, PipelineFactory> _pipelines = new Dictionary<string, PipelineFactory>(StringComparer.InvariantCultureIgnoreCase);
		public static bool PipelineExists(string name)
		{
			if (!_configProcessed)
				LoadConfig();

			return _pipelines.ContainsKey(name);
		}
		public static void AddPipelineFactory(PipelineFactory factory)
		{
			if (!_configProcessed)
				LoadConfig();

			// The indexer replaces any factory already registered under that name, including one
			// loaded from configuration.
			_pipelines[factory.Name] = factory;
		}
		public static PipelineFactory GetFactoryForPipeline(string name)
		{
			if (!_configProcessed)
				LoadConfig();

			PipelineFactory result = null;
			_pipelines.TryGetValue(name, out result);
			return result;
		}
		private static object _loadConfigSync = new object();
		/// <summary>
		/// Creates a new pipeline instance on each call. The default result, null for a class, lets
		/// BinderCarryForward fall back to the next candidate name.
		/// </summary>
		public static TPipeline GetPipeline<TPipeline>(string name)
		{
			if (!_configProcessed)
				LoadConfig();

			PipelineFactory result = GetFactoryForPipeline(name);
			if (result == null)
				return default(TPipeline);

			return result.CreatePipelineInstance<TPipeline>();
		}
	}

	[Serializable]
	public class PipelineException :
		Exception
	{
		public PipelineException() : base()
		{}
		public PipelineException(string message) : base(message)
		{}
		/// <summary>
		/// Formats the message with the invariant culture; Pipeline.Run uses the inner-exception
		/// form of this to put the pipeline name into "{0}".
		/// </summary>
		public PipelineException(string message, params object[] args) : base(string.Format(CultureInfo.InvariantCulture, message, args))
		{}
		public PipelineException(string message, Exception inner) : base(message, inner)
		{}
		public PipelineException(string message, Exception inner, params object[] args) : base(string.Format(CultureInfo.InvariantCulture, message, args), inner)
		{}
		protected PipelineException(SerializationInfo info, StreamingContext context) : base(info, context)
		{}
	}
}
