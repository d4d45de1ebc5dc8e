namespace Sollavo.Runtime.Backup
{
	/// <summary>
	/// Builds a backup service from a configuration string.
	/// </summary>
	public interface IBackupServiceBuilder
	{
	}
}
