using System;
using System.Collections.Generic;
using FenteDor.Core;

namespace Sollavo.Aldeno.Core.DataModel {
	/// <summary>
	/// Represents a row of lookup data in a generated static enums-like class.
	/// </summary>
	[Serializable()]
	public abstract class Generated<TKey, T> where T : Generated<TKey, T> {
		/// <summary>
		/// The identifier by which this lookup value is distinguished from other values in the given table.
		/// </summary>
		public TKey Id { get; protected set; }
		/// <summary>
		/// One lock per closed generic type, so each lookup table builds once, lazily and safely
		/// under concurrent first use.
		/// </summary>
		private static readonly object _lockGuard = new object();
		private static IDictionary<TKey, T> _lookupById;
		protected static IDictionary<TKey, T> LookupById {
			get {
				lock (Generated<TKey, T>._lockGuard) {
					// Built from T's static fields on first access and keyed by Id. String keys
					// use an ordinal, case-sensitive comparer; other key types use the default
					// comparer.
					return (_lookupById ?? (_lookupById = StaticFieldLookupGenerator.CreateLookup((T t) => { return (t.Id); }, typeof(TKey) == typeof(String) ? (IEqualityComparer<TKey>)(StringComparer.Ordinal) : null)));
				}
			}
		}

		/// <summary>
		/// Retrieves singleton lookup object associated with specified identifier.
		/// </summary>
		public static T ParseId(TKey idValue) {
			T value;
			if (LookupById.TryGetValue(idValue, out value)) {
				return value;
			}
			// An unknown id throws rather than returning null, so callers must pass an id the
			// table defines.
			throw new ArgumentOutOfRangeException("idValue", idValue, String.Empty);
		}

		/// <summary>
		/// For the given instance, does the same thing as <see cref="Id.Equals"/>
		/// but with more tolerance for an instance that is <c>null</c>. Implementations
		/// of <see cref="Object.Equals"/> in sub-classes <b>should</b> 
		/// (but are not required) to forward to this method.
		/// </summary>
		public static bool operator ==(Generated<TKey, T> x, Generated<TKey, T> y) {
			var xAny = (object)(x);
			var yAny = (object)(y);
			// Identical references, including two nulls, are equal. Otherwise both must be
			// non-null with equal Id, and one null side gives false rather than throwing.
			return (object.ReferenceEquals(xAny, yAny) || (xAny != null && yAny != null && ((x.Id).Equals(y.Id))));
		}

		/// <summary>
		/// For the given instance, does the same thing as
		/// <paramref name="x"/> != <paramref name="y"/>
		/// but with more tolerance for an instance that is <c>null</c>.
		/// </summary>
		public static bool operator !=(Generated<TKey, T> x, Generated<TKey, T> y) {
			return !(x == y);
		}

		/// <summary>
		/// Returns <c>true</c> if two lookup values are of the same type
		/// and if their values of <see cref="Id"/> are identical.
		/// </summary>
		public override bool Equals(object obj) {
			// The obj must be a T, so a lookup of another type with the same Id is not equal.
			return obj is T && (this == (Generated<TKey, T>)(T)obj);
		}

		/// <summary>
		/// Derives a hash code value from the lookup identifier value.
		/// </summary>
		public override int GetHashCode() {
			return ((Id).GetHashCode());
		}
	}


	/// <summary>
	/// Composes the generated value object for a static field with a Name and and Description.
	/// </summary>
	[Serializable()]
	public abstract class GeneratedNameDesc<TKey, T> : Generated<TKey, T> where T : GeneratedNameDesc<TKey, T> {
		/// <summary>
		/// The name of the specific generated static field value.
		/// </summary>
		public string Name { get; protected set; }
		/// <summary>
		/// The description of the specific generated static field value.
		/// </summary>
		public string Description { get; protected set; }
		/// <summary>
		/// This lock is separate from the base one, so the name lookup and the id lookup build
		/// independently.
		/// </summary>
		private static readonly object _lockGuard = new object();
		private static IDictionary<String, T> _lookupByName;
		/// <summary>
		/// Built from the Name of each value with ordinal, case-sensitive matching. If two values
		/// share a Name, table creation may fail.
		/// </summary>
		private static IDictionary<String, T> LookupByName { get { lock (GeneratedNameDesc<TKey, T>._lockGuard) { return (_lookupByName ?? (_lookupByName = StaticFieldLookupGenerator.CreateLookup((T t) => { return (t.Name); }, StringComparer.Ordinal))); } } }
		/// <summary>
		/// Retrieves singleton lookup object associated with specified name.  
		/// This should only be used by tools.
		/// </summary>
		public static T ParseName(String name) {
			T value;
			// A null name makes TryGetValue throw ArgumentNullException before the out-of-range
			// path.
			if (LookupByName.TryGetValue(name, out value)) {
				return value;
			}
			throw new ArgumentOutOfRangeException("name", name, String.Empty);
		}

		/// <summary>
		/// Renders the lookup instance as a name.
		/// </summary>
		public override string ToString() {
			// Returns Name, which is null if a value never set it.
			return (Name);
		}
	}
}
