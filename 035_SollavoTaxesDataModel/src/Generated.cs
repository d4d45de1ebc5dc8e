/*
 * Base for the enum-like classes: each instance has a typed Id, and ParseId resolves an id through
 * LookupById, which is built once and cached. Equality, hashing and serialization all go by Id
 * alone. Because static members of a generic class exist per closed type, each T gets its own
 * lookup and lock, and string keys are compared ordinally.
 */
using FenteDor.Core;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using static System.StringComparer;

namespace Sollavo.Taxes.DataModel
{
	/// <summary>
	/// generated types are designed to work as enums with additional type information
	/// Initially added to support the concept of order of preference which would not have been possible with a traditional enum 
	/// </summary>
	[Serializable]
	public abstract class Generated<TKey, T> : ISerializable where T : Generated<TKey, T>
	{
		public TKey Id { get; protected set; }

		private static readonly object _lockGuard = new object();

		protected static IDictionary<TKey, T> LookupById
		{
			get
			{
				lock (_lockGuard)
					return _lookupById ?? (_lookupById = StaticFieldLookupGenerator.CreateLookup<TKey, T>(p => p.Id, typeof(TKey) == typeof(string) ? Ordinal as IEqualityComparer<TKey> : null));
			}
		}
		
		protected Generated() { }

		protected Generated(TKey id) => Id = id;

		protected Generated(SerializationInfo info, StreamingContext context)
		{
			Id = (TKey) info.GetValue("Id", typeof(TKey));
		}

		public static T ParseId(TKey idValue)
		{
			if (LookupById.TryGetValue(idValue, out var instance))
				return instance;

			throw new ArgumentOutOfRangeException(nameof(idValue), idValue, string.Empty);
		}

		public static bool operator ==(Generated<TKey, T> x, Generated<TKey, T> y)
		{
			// Casting to object makes the null checks below use reference comparison instead of
			// calling this operator again.
			var xRef = (object)x;
			var yRef = (object)y;

			if (ReferenceEquals(xRef, yRef))
				return true;

			if (xRef == null || yRef == null)
				return false;

			return x.Id.Equals((object)y.Id);
		}

		public static bool operator !=(Generated<TKey, T> x, Generated<TKey, T> y) => !(x == y);

		/// <summary>
		/// Two distinct objects with the same Id are equal, such as a deserialized copy and the
		/// static instance sharing its Id; a non-T argument gives false.
		/// </summary>
		public override bool Equals(object obj) => obj is T && (Generated<TKey, T>) (T) this == (Generated<TKey, T>) (T) obj;

		public override int GetHashCode() => Id.GetHashCode();

		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Id", Id);
		}

		private static IDictionary<TKey, T> _lookupById;
	}
}
