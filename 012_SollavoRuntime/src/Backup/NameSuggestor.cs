using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Sollavo.Runtime.Backup
{
	/// <summary>
	/// Suggests "Name (2)", "Name (3)", ... for a name that is taken; a free name is kept as it is.
	/// Names are compared without regard to case.
	/// </summary>
	public class NameSuggestor : INameSuggestor
	{
		private static readonly Regex NumberedName = new Regex(@"^(?<stem>.*) \((?<number>\d+)\)$");

		public IEnumerable<string> Names { get; set; }

		public string GetSuggestion(string name)
		{
			name = name ?? string.Empty;
			var taken = new HashSet<string>(Names ?? Enumerable.Empty<string>(), StringComparer.CurrentCultureIgnoreCase);
			if (!taken.Contains(name)) return name;

			// A name that already ends in a number counts on from it, so "Name (2)" gives
			// "Name (3)" and not "Name (2) (2)".
			var stem = name;
			var number = 1;
			var match = NumberedName.Match(name);
			if (match.Success)
			{
				stem = match.Groups["stem"].Value;
				number = int.Parse(match.Groups["number"].Value, CultureInfo.InvariantCulture);
			}

			string suggestion;
			do
			{
				number++;
				suggestion = string.Format(CultureInfo.InvariantCulture, "{0} ({1})", stem, number);
			} while (taken.Contains(suggestion));

			return suggestion;
		}
	}
}
