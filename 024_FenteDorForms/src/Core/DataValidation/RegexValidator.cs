/*
 * Matches a target's string form against a pattern and passes only when a match covers the whole
 * string. Subclasses supply the pattern through the constructor and call DoValidation for the
 * actual test.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace FenteDor.Forms.Core.DataValidation {
    public class RegexValidator : Validator {
        private Regex _regex;

        public RegexValidator(string regex) {
            // The pattern is compiled once per instance, and an invalid pattern throws
            // ArgumentException here.
            _regex = new Regex(regex, RegexOptions.Compiled);
        }

        protected override bool DoValidation(object target, ValidationResult context) {
            string targetValue = Convert.ToString(target, CultureInfo.CurrentCulture);
            MatchCollection matches = _regex.Matches(targetValue);
            foreach (Match match in matches) {
                // Only a match equal to the entire text counts, so an unanchored "b" does not
                // accept "abc". A null target becomes the empty string through Convert.ToString.
                if (match.Value == targetValue) {
                    return true;
                }
            }
            return false;
        }
    }
}
