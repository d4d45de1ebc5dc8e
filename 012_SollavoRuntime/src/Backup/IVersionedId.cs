namespace Sollavo.Runtime.Backup
{
	/// <summary>
	/// A backup key made of the item's own id, its name and the backup version.
	/// </summary>
	public interface IVersionedId
	{
	}
}
