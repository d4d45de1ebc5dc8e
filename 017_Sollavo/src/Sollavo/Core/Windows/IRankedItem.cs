namespace Sollavo.Core.Windows
{
	// Indexed view types have an explicit rank ordering.
	public interface IRankedItem
	{
		/// <summary>
		/// Position of the item in its ordered view.
		/// </summary>
		int Rank { get; set; }
	}
}
