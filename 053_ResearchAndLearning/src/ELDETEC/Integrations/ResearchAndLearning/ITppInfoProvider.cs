namespace ELDETEC.Integrations.ResearchAndLearning
{
	/// <summary>
	/// Research details of a return line: publication, product, form and line.
	/// </summary>
	public interface ITppInfoProvider
	{
		string PubId { get; }
		string ProductId { get; }
		string LineNumber { get; }
		string Year { get; }
		string FormName { get; }
		bool IsValid { get; }
	}
}
