/*
 * Collects the settings for one regular-expression call, runs it on a text and wraps the result as
 * a runtime value. Callers build it through SetParam and SetReplaceString, whose results say
 * whether the chosen mode flags still pass Valid. Then they call ProcessRegularExpression. That
 * method rewrites the pattern through GetEffectivePattern, which may set the private flag read
 * later in the groups branch, and then picks one output mode. ProcessMatch, ProcessGroup and
 * ProcessCapture turn each Match, Group and Capture into values according to the same Want flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    public class RegexParameters
    {
        /// <summary>
        /// Accepts only decimal digits with optional whitespace around them, so " 2 " is read as a
        /// group number while "-1" or "2a" falls through to failure.
        /// </summary>
        private static readonly Regex _integer = new Regex(@"^\s*\d+\s*$", RegexOptions.Compiled);

        /// <summary>
        /// Case-insensitive by default; only "c" or "cs" in SetParam turns this off.
        /// </summary>
        public RegexOptions Options { get; set; } = RegexOptions.IgnoreCase;

        public string Pattern { get; set; }

        public string ReplaceText { get; set; }


        /// <summary>
        /// Set only through SetReplaceString, which refuses a second replace string.
        /// </summary>
        public bool IsReplace { get; private set; }

        public bool WantMatches { get; set; }

        public bool WantGroups { get; set; }

        public bool WantCaptures { get; set; }

        public bool WantBool { get; set; }

        public bool WantSingleGroup => SingleGroupNum != 0;

        public bool IsSplit { get; set; }

        public int SingleGroupNum { get; set; } // 0 -> invalid group number
        /// <summary>
        /// SetParam never sets this. When true, a false boolean test, an empty match list, or a
        /// failed single or whole match gives the unset value instead of false, an empty list or an
        /// empty string.
        /// </summary>
        public bool ReturnUnsetOnFailedMatch { get; set; }

        /// <summary>
        /// Set by GetEffectivePattern when it wraps the pattern to match the whole input, and read
        /// only in the groups branch, so GetEffectivePattern must run first. Once set, it stays set
        /// for this instance.
        /// </summary>
        private bool _flattenAnchoredGroup;

        /// <summary>
        /// Cases are checked in order. A pattern in braces loses them and the text is not trimmed.
        /// Replace and split patterns are used as written on trimmed text. A pattern starting with
        /// '^' or ending with '$' is used as written on untrimmed text. Any other pattern is
        /// anchored at both ends and the text is trimmed, so "\d+" becomes "^(?:\d+)$" and "  42 "
        /// matches while "4a2" fails. Pattern must not be null.
        /// </summary>
        public string GetEffectivePattern(out bool trimSource)
        {
            if (Pattern.Length > 0)
            {
                if (Pattern[0] == '{' && Pattern[Pattern.Length - 1] == '}')
                {
                    // embedding helper: '{ ... }' are removed but the string isn't otherwise changed
                    trimSource = false;
                    return Pattern.Substring(1, Pattern.Length - 2);
                }
                else if (IsReplace || IsSplit)
                {
                    // no additional processing for existing pattern / replace patterns
                    trimSource = true;
                    return Pattern;
                }
                // if not already an anchored pattern, convert to one
                else if (Pattern[0] == '^' || Pattern[Pattern.Length - 1] == '$')
                {
                    trimSource = false;
                    return Pattern;
                }
                _flattenAnchoredGroup = true;
                trimSource = true;
                // The added group is non-capturing, so the user's group numbers do not change.
                return "^(?:" + Pattern + ")$";
            }

            trimSource = false;
            return Pattern;
        }

        public RegexParameters()
        {            
        }

        /// <summary>
        /// Replace excludes every other mode, and a boolean result excludes every mode except
        /// replace. A group number excludes M, G, C and S, so "M" followed by "2" makes this false.
        /// Any other mix of M, G, C and S passes, and ProcessRegularExpression then uses whichever
        /// comes first in its own order.
        /// </summary>
        public bool Valid =>
            IsReplace         ? !WantMatches && !WantGroups && !WantCaptures && !WantBool && !WantSingleGroup && !IsSplit :
            WantBool          ? !WantMatches && !WantGroups && !WantCaptures && !WantSingleGroup && !IsSplit :
            !WantSingleGroup ||  !WantMatches && !WantGroups && !WantCaptures && !IsSplit;

        /// <summary>
        /// Returns false if a replace string was already set. Otherwise it records the text and
        /// returns whether the mode flags set earlier still allow a replace; the text is kept even
        /// when that result is false.
        /// </summary>
        public bool SetReplaceString(string substring)
        {
            if (IsReplace)
            {
                return false;
            }
            IsReplace = true;
            ReplaceText = substring;
            return Valid;
        }

        /// <summary>
        /// Uppercase letters set an output mode and return Valid, so a false result still leaves
        /// the conflicting flag set. Lowercase codes change Options and always return true. A whole
        /// number picks one group, and unknown text returns false.
        /// </summary>
        public bool SetParam(string paramTxt)
        {
            switch (paramTxt)
            {
                case "M":
                    WantMatches = true;
                    return Valid;
                case "G":
                    WantGroups = true;
                    return Valid;
                case "C":
                    WantCaptures = true;
                    return Valid;
                case "B":
                    WantBool = true;
                    return Valid;
                case "S":
                    IsSplit = true;
                    return Valid;

                case "i":
                case "ic":
                    Options |= RegexOptions.IgnoreCase;
                    return true;

                case "m":
                    Options |= RegexOptions.Multiline;
                    return true;

                case "ec":
                    Options |= RegexOptions.ExplicitCapture;
                    return true;
                case "sl":
                    Options |= RegexOptions.Singleline;
                    return true;
                case "ipw":
                    Options |= RegexOptions.IgnorePatternWhitespace;
                    return true;
                case "rtl":
                    Options |= RegexOptions.RightToLeft;
                    return true;
                case "es":
                    Options |= RegexOptions.ECMAScript;
                    return true;
                case "ci":
                    Options |= RegexOptions.CultureInvariant;
                    return true;

                case "c":
                case "cs":
                    Options &= ~RegexOptions.IgnoreCase;
                    return true;

                default:
                    if (_integer.IsMatch(paramTxt))
                    {
                        // Only one single group choice
                        if (SingleGroupNum != 0)
                        {
                            return false;
                        }
                        // "0" stores 0 and is rejected below; since 0 means no group was chosen, a
                        // later number is still accepted.
                        SingleGroupNum = int.Parse(paramTxt);

                        if (SingleGroupNum < 1)
                        {
                            return false;
                        }
                        return Valid;
                    }
                    break;
            }
            return false;
        }
        /// <summary>
        /// Branches are tried in this order: replace, split, boolean, matches, groups, captures,
        /// single group, then the whole first match. A malformed pattern, or an option mix .NET
        /// rejects such as ECMAScript with Singleline, throws an ArgumentException subclass and is
        /// returned as the parse error value.
        /// </summary>
        public TValue ProcessRegularExpression<TValue>(string text)
            where TValue : class
        {
            string pattern = GetEffectivePattern(out var trimSource);
            if (trimSource)
            {
                text = text.Trim();
            }
            try
            {
                var regex = new Regex(pattern,Options);
                if (IsReplace)
                {
                    var replaced = regex.Replace(text, ReplaceText);
                    return RuntimeValueProxy<TValue>.Proxy.CreateValue(replaced);                    
                }
                else if (IsSplit)
                {
                    var splits = regex.Split(text);
                    return RuntimeValueProxy<TValue>.Proxy.CreateValueFromList(splits.Select(RuntimeValueProxy<TValue>.Proxy.CreateValue));                    
                }
                else if (WantBool)
                {
                    bool b = regex.IsMatch(text);
                    if (!b && ReturnUnsetOnFailedMatch)
                    {
                        return ValueProxy<TValue>.UnsetValue;
                    }
                    return RuntimeValueProxy<TValue>.Proxy.CreateValue(b);                    
                }
                else if (WantMatches)
                {
                    var matches = regex.Matches(text);
                    if (ReturnUnsetOnFailedMatch && matches.Count == 0)
                    {
                        return ValueProxy<TValue>.UnsetValue;
                    }
                    // ProcessMatch still checks WantGroups and WantCaptures, so "M" together with
                    // "G" gives one list of group values per match.
                    return RuntimeValueProxy<TValue>.Proxy.CreateValueFromList(matches.Cast<Match>().Select(ProcessMatch<TValue>));
                }
                else if (WantGroups)
                {
                    var matches = regex.Matches(text);
                    if (ReturnUnsetOnFailedMatch && matches.Count == 0)
                    {
                        return ValueProxy<TValue>.UnsetValue;
                    }
                    // With the whole-input wrapper there is at most one match, and matches[0]
                    // exists because the wrapped pattern matches only when the whole trimmed text
                    // does; when there is no match this branch is skipped and an empty list results.
                    if (_flattenAnchoredGroup && !WantCaptures && matches.Count > 0)
                    {
                        var groupVals = new List<TValue>();
                        var match = matches[0];
                        // Group 0, the whole match, is skipped when the pattern has groups of its
                        // own. A group that did not take part gives the unset value, so positions
                        // stay aligned with group numbers.
                        foreach (Group group in match.Groups.Cast<Group>().Skip(match.Groups.Count > 1 ? 1 : 0))
                        {
                            groupVals.Add(ProcessGroup<TValue>(group));
                        }
                        return RuntimeValueProxy<TValue>.Proxy.CreateValueFromList(groupVals);
                    }
                    // For multiple matches: Fist creat a list of lists pre-filled with the maximum number of capture/group
                    // groups automatically have names (the name '0' being the entire match)
                    // We have to skip the first group name, which is the entire match, but we should ignore that anyhow

                    // note we have to create a deep copy of this because (a) it's a sparse array and (b) not all matches
                    // need have the same set of groups.
                    var matchValues = new List<List<TValue>>();
                    // Builds one list per group, each gathering that group's values from every
                    // match. For example, pattern "{(\w)(\d)}" on "a1 b2" gives [[a, b], [1, 2]].
                    foreach (Match match in matches)
                    {
                        foreach (KeyValuePair<int, Group> indexedGroup in match.Groups.Cast<Group>()
                            .Skip(match.Groups.Count > 1 ? 1 : 0).WithIndex(0))
                        {
                            var groupIdx = indexedGroup.Key;
                            var group = indexedGroup.Value;

                            // Ensure all matches have the same number of outer groups:
                            if (groupIdx >= matchValues.Count)
                            {
                                matchValues.Add(new List<TValue>());
                            }

                            // If a regex can generate no match for an optional group, don't try to create a record at that index
                            if (!group.Success)
                            {
                                continue;
                            }

                            var value = ProcessGroup<TValue>(group);
                            // With WantCaptures, ProcessGroup returns a list of captures, which is
                            // spread into the group's list instead of being nested.
                            if (RuntimeValueProxy<TValue>.Proxy.IsValueList(value))
                            {
                                matchValues[groupIdx].AddRange(RuntimeValueProxy<TValue>.Proxy.ActualValue<IEnumerable<TValue>>(value));
                            }
                            else
                            {
                                matchValues[groupIdx].Add(value);
                            }
                        }
                    }

                    return RuntimeValueProxy<TValue>.Proxy.CreateValueFromList(matchValues.Select(RuntimeValueProxy<TValue>.Proxy.CreateValueFromList));
                }
                else if (WantCaptures)
                {
                    var matches = regex.Matches(text);
                    if (ReturnUnsetOnFailedMatch && matches.Count == 0)
                    {
                        return ValueProxy<TValue>.UnsetValue;
                    }
                    // Every capture of every group of every match goes into one flat list; a group
                    // that did not take part has no captures and adds nothing.
                    return RuntimeValueProxy<TValue>.Proxy.CreateValueFromList(
                        matches.Cast<Match>().SelectMany(m=>m.Groups.Cast<Group>().Skip(m.Groups.Count>1?1:0))
                        .SelectMany(g=>g.Captures.Cast<Capture>(), (gg, c)=>ProcessCapture<TValue>(c)));
                }
                else if (WantSingleGroup)
                {
                    Match match = regex.Match(text);
                    if (match.Success)
                    {
                        // A group number past the pattern's groups falls back to the whole match:
                        // with two groups, Groups.Count is 3, so 3 or more selects index 0. A
                        // group that exists but did not take part gives an empty string.
                        int idx = match.Groups.Count <= SingleGroupNum ? 0 : SingleGroupNum;
                        return RuntimeValueProxy<TValue>.Proxy.CreateValue(match.Groups[idx].Value);
                    }
                    else
                    {
                        return ReturnUnsetOnFailedMatch ? ValueProxy<TValue>.UnsetValue : ValueProxy<TValue>.EmptyString;
                    }
                }
                else
                {
                    Match match = regex.Match(text);
                    if (match.Success)
                    {
                        return RuntimeValueProxy<TValue>.Proxy.CreateValue(match.Value);
                    }
                    else
                    {
                        return ReturnUnsetOnFailedMatch ? ValueProxy<TValue>.UnsetValue : ValueProxy<TValue>.EmptyString;
                    }
                }
            }
            catch (ArgumentException e)
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorParseError;
            }
        }

        /// <summary>
        /// Failed groups are dropped here, unlike in the flattened groups branch, so later groups
        /// move forward in the list.
        /// </summary>
        public TValue ProcessMatch<TValue>(Match match) where TValue : class
        {
            if (WantGroups)
            {
                return RuntimeValueProxy<TValue>.Proxy.CreateValueFromList(
                    match.Groups.Cast<Group>().Skip(match.Groups.Count > 1 ? 1 : 0)
                        .Where(g => g.Success)
                        .Select(ProcessGroup<TValue>)
                );
            }
            else if (WantCaptures)
            {
                return RuntimeValueProxy<TValue>.Proxy.CreateValueFromList(
                    match.Groups.Cast<Group>().Skip(match.Groups.Count > 1 ? 1 : 0)
                        .Where(g => g.Success)
                        .SelectMany(g => g.Captures.Cast<Capture>(), (gg, c) => ProcessCapture<TValue>(c))
                );
            }
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(match.Value);
        }

        /// <summary>
        /// With WantCaptures, a repeated group lists every capture, so "(\d)+" on "123" gives [1,
        /// 2, 3] instead of only the last capture "3".
        /// </summary>
        public TValue ProcessGroup<TValue>(Group group) where TValue : class
        {
            if (!group.Success)
            {
                return ValueProxy<TValue>.UnsetValue;
            }

            if (WantCaptures)
            {
                return RuntimeValueProxy<TValue>.Proxy.CreateValueFromList(
                    group.Captures.Cast<Capture>().Select(ProcessCapture<TValue>));
            }
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(group.Value);
        }

        public TValue ProcessCapture<TValue>(Capture capture) where TValue : class
        {
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(capture.Value);
        }
    }
}
