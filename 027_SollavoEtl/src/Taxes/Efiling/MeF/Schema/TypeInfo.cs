/*
 * Describes a schema type: its base type, its restrictions, and any union member types. Anonymous
 * types can be given a unique generated name made of a fixed prefix and a GUID. Enumeration facets
 * supply the allowed values, and GetMatchingEnumeration maps an input to the schema's own spelling
 * regardless of case, using a lookup built on first use.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Schema;
using Sollavo.Core;
using Sollavo.Etl.Model;
using Sollavo.Etl.Taxes.Restrictions;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Schema
{
    [DebuggerDisplay("Type(Name:{Name})")]
    public class TypeInfo : SchemaInfoBase
    {
        private const string GeneratedTypeName = "$$@GENERATED_";

        /// <summary>
        /// Built once, on the first GetMatchingEnumeration call, and never rebuilt, so restrictions
        /// added after that are not reflected in it.
        /// </summary>
        private IDictionary<string, string> _enumLookup;
        private readonly IList<TypeInfo> _memberTypes = new List<TypeInfo>();
        private readonly IList<Restriction> _restrictions = new List<Restriction>();

        public TypeInfo()
        {
            BaseType = Empty;
        }

        private IEnumerable<EnumerationFacet> GetEnumerationFacets()
        {
            // Collects enumeration facets from every facet restriction, in insertion order.
            return _restrictions.OfType<FacetRestriction>().SelectMany(fr => fr.Facets).OfType<EnumerationFacet>();
        }

        public TypeInfo BaseType { get; set; }

        public IEnumerable<Restriction> Restrictions
        {
            [DebuggerStepThrough]
            get
            {
                return _restrictions;
            }
        }

        /// <summary>
        /// NOTE: We can simply check the Name in this instance because
        /// we generate the name.  However, we may not always be
        /// generating the name.  Horrible side effect.
        /// </summary>
        public bool IsGeneratedType { get { return Name.StartsWith(GeneratedTypeName); } }

        /// <summary>
        /// NOTE: We can simply check the Name in this instance because
        /// we generate the name.  However, we may not always be
        /// generating the name.  Horrible side effect.
        /// </summary>
        public bool IsEmptyType { get { return ((_restrictions.Count == 0) && (_memberTypes.Count == 0)) || Name.Equals(Empty.Name); } }

        public bool HasEnumerationRestrictions { get { return GetEnumerationFacets().Any(); } }

        public IEnumerable<string> GetEnumerationRestrictionValues
        {
            get
            {
                // Distinct compares case-sensitively, so "Yes" and "YES" are both returned.
                return GetEnumerationFacets().Select(ef => ef.Values).SelectMany(v => v).Distinct();
            }
        }

        public IEnumerable<TypeInfo> UnionMemberTypes { get { return _memberTypes; } }

        public bool IsUnionType { get { return (_memberTypes.Count > 0); } }

        /// <summary>
        /// Empty has name "" and nothing else, so IsEmptyType is true for it. Its own BaseType is
        /// null, because the field is still unassigned while its constructor runs.
        /// </summary>
        public static readonly TypeInfo Empty = new TypeInfo { Name = string.Empty };

        public void GenerateName()
        {
            // The "N" format gives 32 hex digits with no hyphens, so each call produces a new
            // name.
            Name = GeneratedTypeName + Guid.NewGuid().ToString("N");
        }

        public string GetMatchingEnumeration(string value)
        {
            // An empty string means either that the type has no enumeration or that nothing
            // matched; callers cannot tell the two apart.
            if (!HasEnumerationRestrictions) { return string.Empty; }
            if (_enumLookup == null)
            {
                _enumLookup = new Dictionary<string, string>();
                foreach(var enumValue in GetEnumerationRestrictionValues)
                {
                    // When values differ only by case, the first one wins. For example, with "Yes"
                    // then "YES", the key "yes" maps to "Yes".
                    if (!_enumLookup.ContainsKey(enumValue.ToLowerInvariant()))
                    {
                        _enumLookup.Add(enumValue.ToLowerInvariant(), enumValue);
                    }
                }
            }
            // Matching ignores case: "yes" returns "Yes" in the example above.
            var find = _enumLookup.TryFind(value.ToLowerInvariant());
            return find.IsSuccess ? find.Value : string.Empty;
           
        }

        public void Add(Restriction restriction)
        {
            // Null arguments are ignored here and in the other Add and AddRange methods; an empty
            // member list is also skipped.
            if (restriction == null)
            {
                return;
            }
            _restrictions.Add(restriction);
        }

        public void AddRange(IEnumerable<Restriction> restrictions)
        {
            if (restrictions == null)
            {
                return;
            }
            _restrictions.AddRange(restrictions);
        }

        public void Add(TypeInfo memberType)
        {
            if (memberType == null)
            {
                return;
            }
            _memberTypes.Add(memberType);
        }

        public void AddRange(IEnumerable<TypeInfo> memberTypes)
        {
            if ((memberTypes == null) || !memberTypes.Any())
            {
                return;
            }
            _memberTypes.AddRange(memberTypes);
        }

        public IDataValue GetDefaultValueBasedOnTypeRestriction()
        {
            // Only the first TypeRestriction counts. A DateTime type gets no default (null), and
            // any other type returns that restriction's DefaultValue.
            var typeRestriction = _restrictions.OfType<TypeRestriction>().FirstOrDefault();
            if (typeRestriction == null) { return null; }
            if (typeRestriction.Type == typeof(DateTime))
            {
                return null;
            }
            return typeRestriction.DefaultValue;
        }
    }
}
