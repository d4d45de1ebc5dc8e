/*
 * Immutable pair of a regex pattern and the Package that a filename matching it resolves to.
 */
namespace FenteDor.Taxes.Internal
{
    internal class PackageTypeRule
    {
        readonly Package _package;
        readonly string _pattern = string.Empty;

        public PackageTypeRule(string pattern, Package package)
        {
            _pattern = pattern;
            _package = package;
        }

        public string Pattern
        {
            get { return _pattern; }
        }

        public Package Package
        {
            get { return _package; }
        }
    }
}
