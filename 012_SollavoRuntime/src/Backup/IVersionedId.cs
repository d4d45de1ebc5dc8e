using Sollavo.Core.Values;

namespace Sollavo.Runtime.Backup
{
	/// <summary>
	/// A backup key made of the item's own id, its name and the backup version.
	/// </summary>
	public interface IVersionedId
	{
		string Name { get; }

		Variant InnerId { get; }

		string Version { get; }

		Variant Id { get; }
	}
}
