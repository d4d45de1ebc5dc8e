using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace FenteDor.Taxes.Internal
{
    /// <summary>
    /// A class providing Package resolution for a given filename.
    /// </summary>
    internal class PackageTypeResolver
    {
        readonly List<PackageTypeRule> _rules = new List<PackageTypeRule>();

        /// <summary>
        /// Resolves the <see cref="Package"/> type for a given filename string.
        /// </summary>
        /// <param name="filename">A filename.</param>
        /// <returns>The <see cref="Package"/> type.</returns>
        public Package Resolve(string filename)
        {
            // The first matching rule wins, so when patterns overlap, their order in the
            // configuration decides the package. Package.None is returned when no rule matches.
            foreach (PackageTypeRule rule in _rules)
            {
                if (Regex.IsMatch(filename, rule.Pattern, RegexOptions.IgnoreCase))
                {
                    return rule.Package;
                }
            }

            return Package.None;
        }

        internal void Add(PackageTypeRule rule)
        {
            _rules.Add(rule);
        }
    }
}
