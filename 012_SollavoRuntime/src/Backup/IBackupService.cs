using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Sollavo.Runtime.Backup
{
	/// <summary>
	/// Backs up live items into a backup repository and restores them, one result per id.
	/// </summary>
	public interface IBackupService<TDescriptor, TId>
		where TId : IComparable<TId>, IEquatable<TId>
	{
		ObservableCollection<ServiceResult<TId, Object>> Results { get; }

		IEnumerable<TDescriptor> AvailableForRestore { get; }

		/// <summary>
		/// The backups, a group an item, each ordered by version.
		/// </summary>
		IEnumerable<IOrderedEnumerable<TDescriptor>> AvailableForRestoreOrderedGrouped { get; }

		/// <summary>
		/// The items never backed up, or saved more often than their newest backup was.
		/// </summary>
		IEnumerable<TDescriptor> NeedsBackingUp { get; }

		/// <summary>
		/// Asked before a backup is restored over a live item; the handler sets the action.
		/// </summary>
		event EventHandler<RestoreEventArgs<TId>> DuplicatingRestore;

		void Backup(IEnumerable<TId> ids);

		void Restore(IEnumerable<TId> ids);
	}
}
