/*
 * Pairs a result with the id it belongs to and an optional name; Name stays null when the
 * two-argument constructor is used.
 */
using System;
using Sollavo.Core;

namespace Sollavo.Runtime.Backup
{
	public class ResultBase<TId, TValue> : IResult<TId, TValue> where TId : IComparable<TId>, IEquatable<TId>
	{
		public ResultBase(TId id, Result<TValue> result)
		{
			Id = id;
			Result = result;
		}

		public ResultBase(TId id, string name, Result<TValue> result) : this(id, result)
		{
			Name = name;
		}

		public TId Id { get; private set; }
		public Result<TValue> Result { get; private set; }
		public string Name { get; private set; }
	}
}
