using FenteDor.Forms.Engine;
using FenteDor.Forms.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;

namespace FenteDor.Forms.Client {
	/// <summary>
	/// Provides basic mapping infrastructure utilized by Form Elements. Mapping provides automatic way of cross-linking various resources together.
	/// </summary>
	/// <remarks>
	/// <para>The <see cref="PackageName"/> property binds all mappings in the group through them being confined to defined package.</para>
	/// <para>Each mapping group holds any number of mapping objects. Mapping object contains two basic pieces of information. Firstly it holds a <see cref="Mapping.KnownName"/> which is used to reference it from within the Forms environment. Secondly it stores a <see cref="Mapping.Reference"/> which points to a real Uta element, such as a <see cref="Form"/> or an <see cref="Entry"/>.</para>
	/// </remarks>
	public sealed class MappingGroup
    {
		private string _packageName;
		private Hashtable _mappings;
	
		/// <summary>Gets or sets name of the package.</summary>
		/// <value>Name of package to assign mappings to.</value>
		public string PackageName {
			get { return _packageName; }
			set { _packageName = value; }
		}	

		/// <summary>Gets or sets all mappings as a collection of objects.</summary>
		/// <value>Collection of <see cref="Mapping"/> objects.</value>
		public ICollection<Mapping> Mappings {
			get { 
				// Returns a fresh list each time, so adding to it does not change the group.
				List<Mapping> array = new List<Mapping>(_mappings.Count);
				foreach(Mapping mapping in _mappings.Values)
					array.Add(mapping);
				return array;
			}
			set {
				// Setting Mappings clears the group first, and a duplicate known name (ignoring
				// case) throws from Hashtable.Add, leaving the group partly filled.
				_mappings.Clear();
				foreach(Mapping mapping in value)
					_mappings.Add(mapping.KnownName, mapping);
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MappingGroup"/> class.
		/// </summary>
		/// <param name="packageName">Name of the package.</param>
		/// <param name="mappings">A collection of <see cref="Mapping"/> instances.</param>
		public MappingGroup(string packageName, Hashtable mappings) { 
			_packageName = packageName;
			// Copies the given table with a case-insensitive comparer, so "Total" and "TOTAL" find
			// the same mapping; later changes to the caller's table do not show here.
			_mappings = new Hashtable(
				mappings,
				StringComparer.InvariantCultureIgnoreCase
			);
		}

		// Helper method which creates an exception about unknown mapping.
		private EngineException UnknownMapping(string knownName) {
			return new EngineException(Resources.KnownNameUnknownName, new object[] { _packageName, knownName });
		}

		/// <summary>
		/// Gets the group of mappings by group name.
		/// </summary>
		/// <param name="groupName">Name of the group.</param>
		/// <returns>Requested mapping group.</returns>
		/// <exception cref="EngineException">Thrown when group with specified name may not be found.</exception>
		public static MappingGroup GetGroup(string groupName) {
			// Groups come from the "FenteDor.Forms/binderMappings" configuration section, which
			// must yield a Hashtable keyed by group name; a missing section gives null and the
			// lookup below throws NullReferenceException.
			Hashtable groups = (Hashtable)ConfigurationManager.GetSection("FenteDor.Forms/binderMappings");			
			
			MappingGroup group = groups[groupName] as MappingGroup;
			if(group == null)
				throw new EngineException(Resources.KnownNameUnknownGroup, new object[] { groupName });
			return group;
		}

		/// <summary>
		/// Gets the mapping from the current mapping group.
		/// </summary>
		/// <param name="knowName">Name of the mapping.</param>
		/// <returns>Mapping.</returns>
		/// <exception cref="EngineException">Thrown when specified mapping may not be found in this mapping group.</exception>
		public Mapping GetMapping(string knowName) {
			if(_mappings.Count == 0)
				throw UnknownMapping(knowName);

			// Unknown names raise EngineException rather than returning null, so callers never
			// receive a null mapping.
			if(!_mappings.ContainsKey(knowName))
				throw UnknownMapping(knowName);

			return (Mapping)_mappings[knowName];
		}

		/// <summary>
		/// Gets the <see cref="FenteDor.Forms.Client.Mapping"/> with the specified known name.
		/// </summary>
		/// <value>Known name.</value>
		/// <returns>The <see cref="FenteDor.Forms.Client.Mapping"/>.</returns>
		public Mapping this [string knownName] {
			get { return GetMapping(knownName); }
		}
	}
}
