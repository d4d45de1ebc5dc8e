/*
 * Records an optional new value for one keyed item. Value starts Empty until assigned. The key can
 * be replaced through Id or through ChangeKey, which the form deltas use as their rename callback.
 * TKey must be comparable and equatable.
 */
namespace Sollavo.Runtime.Structure.Forms.Data.Delta
{
	using System;
	using Sollavo.Core;
	using Sollavo.Core.Collections;


	public class IdentifiableValueDelta<TKey, TValue>
		: IIdentifiableValueDelta<TKey, TValue>
		where TKey : IComparable<TKey>, IEquatable<TKey>
	{
		#region Constructors

		public IdentifiableValueDelta(TKey key)
		{
			this.Id = key;
		}

		#endregion

		#region IIdentifiableValueDelta implementation

		/// <summary>
		/// Empty means no new value is recorded for this key.
		/// </summary>
		private IOptional<TValue> _value = Optional<TValue>.Empty;

		public IOptional<TValue> Value
		{
			get { return this._value; }
			set { this._value = value; }
		}

		#endregion

		#region IIdentifiable and ISupportsKeyChange implementation

		public TKey Id
		{
			get;
			set;
		}

		public void ChangeKey(TKey name)
		{
			this.Id = name;
		}

		#endregion
	}
}
