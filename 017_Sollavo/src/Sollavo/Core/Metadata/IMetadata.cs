using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Sollavo.Core.Metadata
{
	/// <summary>
	/// This interface allows one to store metadata in some arbitrary
	/// object.
	/// </summary>
	public interface IMetadata<T> : IEnumerable<IMetadataValue<T>>
	{
		/// <summary>
		/// This event is fired when the metadata has changed
		/// </summary>
		event EventHandler<MetadataChangedEventArgs<T>> MetadataChanged;
		/// <summary>
		/// Index operator for easy setting of metadata values
		/// </summary>
		/// <param name="key">The type of metadata</param>
		/// <returns>The metadata item with key.Id</returns>
		/// <exception cref="MetadataException">if the value is not found.</exception>
		T this[MetadataTypeDescriptor key] { get; set; }
		/// <summary>
		/// Sets a value of the metadata.
		/// </summary>
		/// <param name="key">The key of the value. </param>
		/// <param name="value">The value.</param>
		IMetadataValue<T> SetValue(MetadataTypeDescriptor key, T value);
		/// <summary>
		/// Retrieves a value from the metadata.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <returns>The value</returns>
		/// <exception cref="MetadataException">if the value is not found.</exception>
		T GetValue(MetadataTypeDescriptor key);
		/// <summary>
		/// Checks whether or not data is available for a key.
		/// </summary>
		/// <param name="key">The key to check for.</param>
		/// <returns><code>true</code> if available, <code>false</code> if not.</returns>
		bool HasValue(MetadataTypeDescriptor key);
		/// <summary>
		/// Gets the entire metadata value item.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <returns>The value the metadata [value for metadata]</returns>
		IMetadataValue<T> GetMetadataValue(MetadataTypeDescriptor key);
		/// <summary>
		/// Deletes the metadata value for a key.
		/// </summary>
		/// <param name="key">The key.</param>
		void DeleteValue(MetadataTypeDescriptor key);
		/// <summary>
		/// Clears all the metadata values.
		/// </summary>
		void Clear();
	}

	/// <summary>
	/// Helper class for common tasks when using IMetadata objects.
	/// </summary>
	public static class IMetadataExtensions
	{
		/// <summary>
		/// Returns a value, if it is available. If it is not, then the
		/// given default value is returned.
		/// </summary>
		/// <typeparam name="T">Generic parameter.</typeparam>
		/// <param name="md">The MetaData store to check for values</param>
		/// <param name="key">The key to retrieve the data</param>
		/// <param name="defaultValue">The default value for the key.</param>
		/// <returns>A value of type T.</returns>
		public static T GetValueOrDefault<T>(this IMetadata<T> md, MetadataTypeDescriptor key, T defaultValue)
		{
			// This makes two lookups, so a value deleted between them can make GetValue throw.
			if (!md.HasValue(key))
			{
				return defaultValue;
			}

			return md.GetValue(key);
		}
		/// <summary>
		/// Sets a value internal to the metadata store.
		/// </summary>
		/// <typeparam name="T">Generic parameter.</typeparam>
		/// <param name="md">The MetaData store.</param>
		/// <param name="name">The name of the metadata item.</param>
		/// <param name="value">The value</param>
		public static void SetValue<T>(this IMetadata<T> md, string name, T value)
		{
			// An unknown name gets a new dynamic descriptor registered for type T.
			MetadataTypeDescriptor key = MetadataTypeDescriptorRegistry.Parse(name) ??
				MetadataTypeDescriptorRegistry.GenerateDynamicDescriptor<T>(name);
			md.SetValue(key,value);
		}
		/// <summary>
		/// Convenience method for getting a metadata value via a name and not a key.
		/// </summary>
		/// <typeparam name="T">Generic parameter</typeparam>
		/// <param name="md">The MetaData value</param>
		/// <param name="name">the name of the value.</param>
		public static T GetValue<T>(this IMetadata<T> md, string name)
		{
			MetadataTypeDescriptor key = MetadataTypeDescriptorRegistry.Parse(name);
			if (key == null)
			{
				throw new MetadataException(
                    String.Format("Attempt to retrieve a dynamic Metadata item '{0}' by name before it exists.", name));
			}
			return md.GetValue(key);
		}
		/// <summary>
		/// This method allows setting a default value for a metadata with the given name.
		/// If it does not already exist, then this method will create the metadata and
		/// set the default.
		/// </summary>
		/// <typeparam name="T">Generic parameter</typeparam>
		/// <param name="md">The MetaData value</param>
		/// <param name="name">the name of the value.</param>
		/// <param name="defaultValue">The default valeu to return if
		/// one does not exist.</param>
		public static T GetValue<T>(this IMetadata<T> md, string name, T defaultValue)
		{
			// An unknown name is created and its default stored, so this getter has the side
			// effect of a write.
			MetadataTypeDescriptor key = MetadataTypeDescriptorRegistry.Parse(name);
			if (key == null)
			{
				SetValue(md, name, defaultValue);
				return defaultValue;
			}

			// A known descriptor with no value in this store returns the default without storing
			// it.
			return md.GetValueOrDefault(key, defaultValue);
		}
		/// <summary>
		/// Deletes a value.
		/// </summary>
		/// <typeparam name="T">Generic parameter</typeparam>
		/// <param name="md">The MetaData object</param>
		/// <param name="name">the name of the metadata property</param>
		public static void DeleteValue<T>(this IMetadata<T> md, string name)
		{
			MetadataTypeDescriptor key = MetadataTypeDescriptorRegistry.Parse(name);
			if (key == null)
			{
				throw new MetadataException(
					String.Format("Attempt to retrieve a dynamic Metadata item '{0}' by name before it exists.",
								  name));
			}
			md.DeleteValue(key);
		}

		/// <summary>
		/// Copies the metadata values from this instance of metadata
		/// to another - copies items individually.
		/// </summary>
		/// <param name="clearDestination">If set to true, the destination
		/// MD is cleared before the copy is done.</param>
		public static void CopyTo<T>(this IMetadata<T> source, IMetadata<T> destination, bool clearDestination = false)
		{
			if (clearDestination)
			{
				destination.Clear();
			}
			foreach (IMetadataValue<T> mdv in source)
			{
				destination.SetValue(mdv.Id, mdv.Value);
			}
		}

		public static void CopyFrom<T>(this IMetadata<T> destination, IMetadata<T> source)
		{
			foreach (IMetadataValue<T> mdv in source)
			{
				destination.SetValue(mdv.Id, mdv.Value);
			}
		}
	}
}
