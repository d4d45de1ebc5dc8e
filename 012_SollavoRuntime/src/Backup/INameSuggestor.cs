using System.Collections.Generic;

namespace Sollavo.Runtime.Backup
{
	/// <summary>
	/// Suggests a name that none of the taken names already uses.
	/// </summary>
	public interface INameSuggestor
	{
		IEnumerable<string> Names { set; }

		string GetSuggestion(string name);
	}
}
