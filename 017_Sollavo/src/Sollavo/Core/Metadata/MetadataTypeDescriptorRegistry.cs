using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Sollavo.Core.Metadata {
  /// <summary>
  /// The <see cref="MetadataTypeDescriptorRegistry"/>
  /// class is used to parse string metadata
  /// descriptions into an approprate descriptor.
  /// </summary>
  public static class MetadataTypeDescriptorRegistry {
    /// <summary>
    /// The static constructor runs once, on first use of the registry. It scans every assembly
    /// loaded so far for provider classes and registers the descriptors they expose.
    /// </summary>
    static MetadataTypeDescriptorRegistry() {
      var basetypes = from asm in AppDomain.CurrentDomain.GetAssemblies()
                      from type in GetTypeDescriptorProviders(asm)
                      from desc in GetTypeDescriptors(type)
                      select desc;
      RegisterDescriptors(basetypes);

      // Assemblies loaded after the first scan are handled here, so their descriptors are
      // registered as they arrive.
      AppDomain.CurrentDomain.AssemblyLoad += CurrentDomainAssemblyLoad;
    }

    static void CurrentDomainAssemblyLoad(object sender, AssemblyLoadEventArgs args) {
      var basetypes = from type in GetTypeDescriptorProviders(args.LoadedAssembly)
                      from desc in GetTypeDescriptors(type)
                      select desc;
      RegisterDescriptors(basetypes);
    }

    /// <summary>
    /// Registers each of the given descriptors, see <see cref="RegisterDescriptor"/>.
    /// </summary>
    /// <param name="descriptors"></param>
    public static IEnumerable<MetadataTypeDescriptor> RegisterDescriptors(
        IEnumerable<MetadataTypeDescriptor> descriptors) {

      // Each descriptor is keyed by its Name, and lookups ignore case ordinal-wise, so "MimeType"
      // and "mimetype" share one entry.
      TypeDescriptorByName.AddRange(descriptors, desc => desc.Name);
      // The argument is returned as given. A deferred query, like the one built in the
      // constructor, runs again each time the caller enumerates it.
      return descriptors;
    }

    /// <summary>
    /// Registers a MetadataTypeDescriptor with the registry such that it can be parsed
    /// later.
    /// </summary>
    /// <param name="descriptor">The descriptor to use when parsing
    /// the values.</param>
    /// <returns>The registered MetadataTypeDescriptor.</returns>
    public static MetadataTypeDescriptor RegisterDescriptor(MetadataTypeDescriptor descriptor) {
      // Add throws ArgumentException when the name, ignoring case, is already registered.
      TypeDescriptorByName.Add(descriptor.Name, descriptor);
      return descriptor;
    }

    /// <summary>
    /// Parses a MetadataTypeDescriptor of type <see cref="MetadataTypeDescriptor"/>
    /// from the given string.
    /// </summary>
    /// <param name="descriptorTypeName">The string representation of an
    /// enum value defining a MetadataTypeDescriptor.</param>
    /// <returns>The <see cref="MetadataTypeDescriptor"/> defined by the string.</returns>
    public static MetadataTypeDescriptor Parse(string descriptorTypeName) {
      MetadataTypeDescriptor desc;
      // An unknown name gives null instead of an exception. A null name makes the dictionary throw
      // ArgumentNullException.
      TypeDescriptorByName.TryGetValue(descriptorTypeName, out desc);
      return desc;
    }

    /// <summary>
    /// Generates a Dynamic Descriptor. Dynamic descriptors are registered under the
    /// given name, which must not already be in use.
    /// </summary>
    /// <param name="name">The name to assign to the descriptor.</param>
    /// <typeparam name="T">The intrinsic type of the metadata.</typeparam>
    /// <returns>The new <see cref="MetadataTypeDescriptor"/>.</returns>
    public static MetadataTypeDescriptor GenerateDynamicDescriptor<T>(string name) {
      // Parse compares names ignoring case, so "name" counts as taken once "Name" is registered.
      if (Parse(name) != null) {
        throw new MetadataException(
                "Attempt to create a Dynamic MetadataTypeDescriptor for an" +
                " already existing name {0}.".FormatWith(name));
      }

      // Every dynamic descriptor gets Id Int32.MinValue, so Id does not tell dynamic descriptors
      // apart; only Name does.
      var desc = new MetadataTypeDescriptor {
        Name = name,
        IntrinsicType = typeof(T),
        DynamiclyCreated = true,
        Id = Int32.MinValue
      };

      return RegisterDescriptor(desc);
    }

    private static IEnumerable<Type> GetTypeDescriptorProviders(ICustomAttributeProvider provider) {
      // Inherited attributes count, and several attributes may name several provider types. The
      // list is built at once, so attribute reading is not deferred.
      return provider.GetCustomAttributes(typeof(MetadataProviderClassAttribute), true)
                     .Cast<MetadataProviderClassAttribute>()
                     .Select(attr => attr.ProviderType)
                     .ToList();
    }

    /// <summary>
    /// GetFields() with no flags returns public fields only. Only static fields typed exactly as
    /// MetadataTypeDescriptor are taken; fields of a derived type are skipped. Reading them runs
    /// the provider's static initializer.
    /// </summary>
    private static IEnumerable<MetadataTypeDescriptor> GetTypeDescriptors(Type type) {
      var descriptors = new List<MetadataTypeDescriptor>();
      var fields = type.GetFields();
      if (fields.Length == 0) {
        return descriptors;
      }

      var mtdType = typeof(MetadataTypeDescriptor);
      descriptors.AddRange(fields.Where(fi => fi.IsStatic && fi.FieldType == mtdType)
                                 .Select(fi => (MetadataTypeDescriptor)fi.GetValue(null)));
      return descriptors;
    }

    /// <summary>
    /// Private implmentation
    /// </summary>
    private static readonly IDictionary<string, MetadataTypeDescriptor> TypeDescriptorByName =
        new ConcurrentDictionary<string, MetadataTypeDescriptor>(StringComparer.OrdinalIgnoreCase);
  }
}
