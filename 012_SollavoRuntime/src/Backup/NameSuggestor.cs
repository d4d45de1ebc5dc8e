using System;
using System.Collections.Generic;
using System.Globalization;

namespace Sollavo.Runtime.Backup
{
	/// <summary>
	/// Suggests "Name (2)", "Name (3)", ... for a name that is taken; a free name is kept as it is.
	/// Names are compared without regard to case.
	/// </summary>
	public class NameSuggestor : INameSuggestor
	{
		public IEnumerable<string> Names { get; set; }

		public string GetSuggestion(string name)
		{
			var taken = new HashSet<string>(Names, StringComparer.CurrentCultureIgnoreCase);
			var suggestion = name;
			for (var number = 2; taken.Contains(suggestion); number++)
				suggestion = string.Format(CultureInfo.InvariantCulture, "{0} ({1})", name, number);
			return suggestion;
		}
	}
}
