/*
 * Keeps a map from service types to the types to be supplied for them, shared through GetMappings
 * as one lazily created instance. On first access that instance is replaced by whatever the
 * configuration section yields, if it is of this class; otherwise the empty default map stays. The
 * string overloads resolve type names first and turn any lookup failure into a
 * ServiceActivatorException.
 */
using System.Collections.Generic;
using Serilog;

using System;
using System.Configuration;

namespace FenteDor.Core
{
	internal class ServiceActivatorTypeMappings
	{
		private readonly Dictionary<Type, Type> _mappings = new Dictionary<Type, Type>();

		private static readonly ILogger _log = Log.ForContext<ServiceActivatorTypeMappings>();

		public static ServiceActivatorTypeMappings GetMappings()
		{
			return DelayLoadWrapper.Instance;
		}

		/// <summary>
		/// Type.GetType returns null for an unknown name and can throw TypeLoadException. Both
		/// cases end in the same exception with the name as the format argument, and the inner
		/// exception is null in the not-found case.
		/// </summary>
		private static Type ResolveType(string typeName)
		{
			TypeLoadException ex = null;
			Type type = null;
			try
			{
				type = Type.GetType(typeName);
			}
			catch (TypeLoadException typeLoadException)
			{
				ex = typeLoadException;
			}

			if ((ex != null) || (type == null))
			{
				throw new ServiceActivatorException(Properties.Resources.ServiceActivatorTypeResolutionFailed, ex, typeName);
			}

			return type;
		}

		public Type GetMapping(Type type)
		{
			Type mapping = null;
			// Unmapped types yield null rather than throwing.
			_mappings.TryGetValue(type, out mapping);

			return mapping;
		}

		public void Remove(Type type)
		{
			_log.Verbose("Removed {Type}", type.AssemblyQualifiedName);
			_mappings.Remove(type);
		}

		public void Remove(string type)
		{
			Remove(ResolveType(type));
		}

		public void Clear()
		{
			_log.Verbose("Cleared type mappings");
			_mappings.Clear();
		}

		public void Add(Type serviceType, Type mappedType)
		{
			_log.Verbose("Added mapping for {ServiceType}, {MappedType}",  serviceType.AssemblyQualifiedName, mappedType.AssemblyQualifiedName);
			// Indexer assignment replaces an existing mapping instead of failing on a duplicate
			// key.
			_mappings[serviceType] = mappedType;
		}

		public void Add(string serviceTypeName, string mappedTypeName)
		{
			Add(ResolveType(serviceTypeName), ResolveType(mappedTypeName));
		}

		private static class DelayLoadWrapper
		{
			private const string SectionName = "FenteDor.Core/serviceActivator";
			private static bool _initialized;
			private static ServiceActivatorTypeMappings _instance = new ServiceActivatorTypeMappings();

			public static ServiceActivatorTypeMappings Instance
			{
				get
				{
					if (!_initialized)
					{
						try
						{
							ServiceActivatorTypeMappings section = ConfigurationManager.GetSection(SectionName) as ServiceActivatorTypeMappings;
							if (section != null)
							{
								_instance = section;
							}
						}
						catch (Exception ex)
						{
							_log.Error(ex, "Failed to generate mappings from serviceActivator configsection");

							if (_instance == null)
							{
								_instance = new ServiceActivatorTypeMappings();
							}
						}

						// This is set even after a failed load, so the configuration section is
						// read only once.
						_initialized = true;
					}

					return _instance;
				}
			}
		}
	}
}
