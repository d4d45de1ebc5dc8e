using FenteDor.Forms.Core;
using FenteDor.Forms.Engine;
using FenteDor.Forms.Properties;
using System;
using System.Collections.Generic;

namespace FenteDor.Forms.Client {
	/// <summary>
	/// Represents a single mapping of a short name (a <i>known name</i>) to a Uri which corresponds to a Forms element. It is possible to reference a mapping by its known name. Such references are translated to full addresses by consulting appropriate mapping. A mapping is always contained within a <see cref="MappingGroup">mapping group</see> used to broadly classify available mappings.
	/// </summary>
	/// <remarks>
	/// <para>See description of the <see cref="MappingGroup"/> class for full picture of the whole mapping infrastructure.</para>
	/// </remarks>
	public sealed class Mapping
    {
		private ElementReference _reference;
		private string _knownName;
		private bool _readOnly;
		private string _path = string.Empty;		

		/// <summary>
		/// Initializes a new instance of the <see cref="Mapping"/> class.
		/// </summary>
		/// <param name="knownName">Name used to reference the mapping.</param>
		/// <param name="readOnly">Indicates whether this is a read-only mapping.</param>
		/// <param name="path">A string path to a Uta element which is associated with the <var>knownName</var>. This path must be resolvable by the binder.</param>
		public Mapping(string knownName, string path, bool readOnly) {
			// The constructor does not validate or prefix the path; Parse is the route that
			// normalizes it.
			_knownName = knownName;
			_path = path;
			_readOnly = readOnly;
		}

		/// <summary>
		/// Gets a reference to the Forms element which was associated with the <see cref="KnownName"/>.
		/// </summary>
		/// <exception cref="ArgumentException">Thrown if the path of the mapping cannot be resolved to a reference.</exception>
		public ElementReference Reference {
			get {
				// Parsed on first access and cached; a failing path is not cached, so every later
				// access parses it again and throws again.
				if(_reference == null)
					try {
						_reference = ElementReference.Parse(new Uri(_path));
					} catch (Exception cause) {
						// Any parse failure, including a malformed Uri, is rethrown as
						// ArgumentException naming both the path and the known name, with the
						// original as inner exception.
						throw new ArgumentException(String.Format(Resources.KnownNamePathResolutionError, _path, _knownName), cause);
					}
				return _reference;
			}
		}

		/// <summary>
		/// Gets the name used to reference this mapping.
		/// </summary>
		public string KnownName {
			get { return _knownName; }
		}		

		/// <summary>
		/// Gets a value indicating whether the element referenced by this mapping is read-only in style.
		/// </summary>
		public bool ReadOnly {
			get { return _readOnly; }
		}

		#region Parsing methods

		/// <summary>
		/// Parses the specified mapping and returns a <see cref="Mapping"/> class instance which represent it.
		/// </summary>		
		/// <param name="knownName">Name of a Uta element that will particular entry be mapped to.</param>
		/// <param name="readOnly">Value indicating whether this element is read-only or not.</param>
		/// <param name="entryPath">Uri of a Uta element to be mapped. This is absolute path from the root or relative path of a Uta element to be mapped. </param>
		/// <returns>Mapping instance.</returns>
		/// <remarks>
		/// The reference of the returned mapping is resolved from its path when the <see cref="Reference"/> property is first accessed.
		/// </remarks>
		public static Mapping Parse(string knownName, bool readOnly, string entryPath) {
			// An empty known name is rejected here too, though it is reported as a null argument.
			if(String.IsNullOrEmpty(knownName))
				throw new ArgumentNullException("knownName");

			if(entryPath == null)
				throw new ArgumentNullException("entryPath");

			if(!entryPath.StartsWith("telrolix.forms://")) {
				if(entryPath.StartsWith("//"))
					entryPath = entryPath.Remove(0, 2);
				else if(entryPath.StartsWith("/"))
					entryPath = entryPath.Remove(0, 1);
				entryPath = "telrolix.forms://" + entryPath;
			}

			return new Mapping(knownName, entryPath, readOnly);
		}
		#endregion
	}
}
