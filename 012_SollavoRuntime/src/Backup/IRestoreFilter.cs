using System.Collections.Generic;

namespace Sollavo.Runtime.Backup
{
	/// <summary>
	/// Chooses which backups a backup service offers for restore.
	/// </summary>
	public interface IRestoreFilter<TDescriptor, TId>
	{
		IEnumerable<TDescriptor> Filter(IEnumerable<TDescriptor> backupDescriptors);
	}
}
