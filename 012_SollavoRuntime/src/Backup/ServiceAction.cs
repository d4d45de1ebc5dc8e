namespace Sollavo.Runtime.Backup
{
	/// <summary>
	/// What a backup service did, or is to do, with one item: the action of a result, the default
	/// action for a duplicate restore, and the answer of a DuplicatingRestore handler.
	/// </summary>
	public enum ServiceAction
	{
		Backup,
		BackupCancel,
		Restore,
		RestoreCopy,
		RestoreSkip,
		RestoreCancel,
		Incomplete
	}
}
