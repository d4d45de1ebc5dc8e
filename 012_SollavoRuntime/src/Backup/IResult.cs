namespace Sollavo.Runtime.Backup
{
	/// <summary>
	/// The outcome for one item of a service run.
	/// </summary>
	public interface IResult<TId, TValue>
	{
	}
}
