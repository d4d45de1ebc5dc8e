/*
 * Maps a filename to a FileType by trying regex rules in the order they were added. The first
 * case-insensitive match wins, and no match gives FileType.None.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace FenteDor.Taxes.Internal
{
    internal class FileTypeResolver
    {
        readonly List<FileTypeRule> _rules = new List<FileTypeRule>();

        public FileType Resolve(string filename)
        {
            foreach (FileTypeRule rule in _rules)
            {
                // Patterns match anywhere in the name unless they anchor themselves; a null
                // filename makes Regex.IsMatch throw.
                if (Regex.IsMatch(filename, rule.Pattern, RegexOptions.IgnoreCase))
                {
                    return rule.FileType;
                }
            }

            return FileType.None;
        }

        internal void Add(FileTypeRule rule)
        {
            _rules.Add(rule);
        }
    }

    internal class FileTypeRule
    {
        readonly FileType _fileType;
        readonly string _pattern = string.Empty;

        public FileTypeRule(string pattern, FileType fileType)
        {
            _pattern = pattern;
            _fileType = fileType;
        }

        public string Pattern
        {
            get { return _pattern; }
        }

        public FileType FileType
        {
            get { return _fileType; }
        }
    }
}
