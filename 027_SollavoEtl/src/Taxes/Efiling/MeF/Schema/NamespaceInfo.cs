/*
 * Holds a namespace URI and whether it is the default, and derives a short prefix from the URI's
 * host unless a prefix has been set explicitly.
 */
using System;
using System.Diagnostics;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Schema
{
    [DebuggerDisplay("NamespaceInfo(NS:{Namespace}, Prefix:{Prefix}, IsDefault:{IsDefault})")]
    public class NamespaceInfo
    {
        private string _prefix = string.Empty;

        public NamespaceInfo(string ns, bool isDefault)
        {
            Namespace = ns;
            IsDefault = isDefault;
        }

        public string Namespace { get; set; }

        public string Prefix
        {
            get
            {
                if (string.IsNullOrEmpty(_prefix))
                {
                    var uri = new Uri(Namespace);
                    var authority = uri.Authority.ToLowerInvariant();
                    var split = authority.Split('.');
                    if (split.Length <= 1)
                    {
                        throw new EtlException("Unable to parse prefix out of namespace authority {0}", Namespace);
                    }
                    _prefix = split[0].Equals("www") ? split[1] : split[0];
                    if (_prefix.Equals("irs", StringComparison.OrdinalIgnoreCase))
                    {
                        _prefix = "efile";
                    }
                }
                return _prefix;
            }
            set { _prefix = value; }
        }

        public bool IsDefault { get; set; }

    }
}
