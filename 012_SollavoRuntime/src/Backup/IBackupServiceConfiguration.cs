namespace Sollavo.Runtime.Backup
{
	/// <summary>
	/// How many backup versions an item keeps, whether backup ids carry the version, and what a
	/// restore over a live item does when nobody is asked.
	/// </summary>
	public interface IBackupServiceConfiguration
	{
		int MaxVersionCount { get; }

		ServiceAction DefaultRestoreAction { get; }

		bool UseVersionedId { get; }
	}
}
