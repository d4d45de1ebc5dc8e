/*
 * Adds the service action taken to an id-keyed result.
 */
using System;
using Sollavo.Core;

namespace Sollavo.Runtime.Backup
{
	public class ServiceResult<TId, TValue> : ResultBase<TId, TValue>
		where TId : IComparable<TId>, IEquatable<TId>
	{
		/// <summary>
		/// Passes an empty name rather than leaving it null, unlike the shorter ResultBase
		/// constructor.
		/// </summary>
		public ServiceResult(TId id, ServiceAction action, Result<TValue> result) : this(id, string.Empty, action, result)
		{
		}

		public ServiceResult(TId id, string name, ServiceAction action, Result<TValue> result) : base(id, name, result)
		{
			Action = action;
		}

		public ServiceAction Action { get; private set; }
	}
}
