using Sollavo.Core;

namespace Sollavo.Runtime.Backup
{
	/// <summary>
	/// The outcome for one item of a service run.
	/// </summary>
	public interface IResult<TId, TValue>
	{
		TId Id { get; }

		Result<TValue> Result { get; }

		string Name { get; }
	}
}
