using System.Runtime.InteropServices;

namespace ELDETEC.Integrations.ResearchAndLearning
{
	/// <summary>
	/// The research account the desktop program hands in through COM.
	/// </summary>
	[
		ComVisible(true),
		Guid("0E6C5A3B-7D52-4F0B-9C1E-3A8D2F61B4C7")
	]
	public interface IResearchAndLearningSettings
	{
		string UserName { get; set; }
		string Password { get; set; }
		string IpAddress { get; set; }
		bool IsIpAddressAllowed { get; set; }
	}
}
