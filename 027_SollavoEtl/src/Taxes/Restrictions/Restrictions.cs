/*
 * Models XML schema restrictions as plain objects. Facets such as enumerations, patterns, lengths,
 * digit counts and numeric boundaries are gathered into a FacetRestriction. Type restrictions
 * decide whether a value counts as empty for a CLR type. RestrictionBuilder collects facets in
 * call order and copies them into a new FacetRestriction in ToRestriction. Enumeration values are
 * buffered and merged into one EnumerationFacet, whose Values array is filled only when
 * ToRestriction closes it.
 */
using Sollavo.Core;
using Sollavo.Etl.Model;
using Sollavo.Etl.Model.Values;
using Sollavo.Etl.Storage;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Sollavo.Etl.Taxes.Restrictions
{
    /// <summary>
    /// A numeric limit, plus whether the limit value itself is allowed.
    /// </summary>
    public class Boundary
    {
        public int Value { get; set; }
        public bool Inclusive { get; set; }
    }

    [DebuggerDisplay("EnumerationFacet({ToString()})")]
    public class EnumerationFacet : Facet
    {
        public string[] Values { get; set; }
        public override string ToString()
        {
            return Values.JoinWithDelimiter(string.Empty, "|", string.Empty);
        }
    }

    [DebuggerDisplay("LengthFacet({Length})")]
    public class LengthFacet : Facet
    {
        public int Length { get; set; }
    }

    [DebuggerDisplay("MaxLengthFacet({Length})")]
    public class MaxLengthFacet : LengthFacet
    { }

    [DebuggerDisplay("MinLengthFacet({Length})")]
    public class MinLengthFacet : LengthFacet
    { }

    public class RestrictionBuilder
    {
        public RestrictionBuilder(string baseTypeName)
        {
            BaseTypeName = baseTypeName;
        }

        /// <summary>
        /// The open enumeration facet and the buffer of its values; the facet is already in
        /// _facets, but its Values stays unset until CloseEnumFacet copies the buffer in.
        /// </summary>
        private EnumerationFacet _enumFacet;
        private readonly List<string> _enumValues = new List<string>();
        private readonly List<Facet> _facets = new List<Facet>();

        /// <summary>
        /// Moves the buffered values into the open facet as an array and empties the buffer; with
        /// no open facet it changes nothing.
        /// </summary>
        private void CloseEnumFacet()
        {
            if (_enumFacet != null)
            {
                _enumFacet.Values = _enumValues.ToArray();
                _enumValues.Clear();
            }

            _enumFacet = null;
        }

        /// <summary>
        /// Creates the facet only while none is open, so every AddEnumeration before ToRestriction
        /// lands in one facet that keeps the position of the first call. For example, AddPattern,
        /// AddEnumeration(A), AddPattern, AddEnumeration(B) yields Pattern, Enumeration{A,B},
        /// Pattern.
        /// </summary>
        private void OpenEnumFacet()
        {
            if (_enumFacet != null)
            {
                return;
            }

            _enumFacet = new EnumerationFacet();
            _facets.Add(_enumFacet);
        }
        public string BaseTypeName { get; private set; }

        public bool HasBaseType
        {
            get { return !string.IsNullOrEmpty(BaseTypeName); }
        }

        public void AddEnumeration(string value)
        {
            OpenEnumFacet();
            _enumValues.Add(value);
        }

        public void AddPattern(string value)
        {
            _facets.Add(new PatternFacet { Pattern = value });
        }

        public void AddFacet(Facet facet)
        {
            _facets.Add(facet);
        }

        public Restriction ToRestriction()
        {
            // Must come before the copy, because until the enumeration facet is closed its Values
            // is still null.
            CloseEnumFacet();
            var restriction = new FacetRestriction();
            _facets.ForEach(restriction.Add);

            return restriction;
        }
    }

    [DebuggerDisplay("TypeRestriction({Type})")]
    public abstract class TypeRestriction : Restriction
    {
        public abstract bool ValueIsEmpty(object value);
        public abstract IDataValue DefaultValue { get; }

        public Type Type { get; set; }
    }

    public class TypeRestriction<T> : TypeRestriction
    {
        /// <summary>
        /// Runs Convert.ChangeType inside Result.Try; callers check IsSuccess before reading Value.
        /// </summary>
        protected static Result<T> TryChangeType(object value)
        {
            return Result.Try(() => (T)Convert.ChangeType(value, typeof(T)));
        }

        /// <summary>
        /// Empty means the value converts to T and equals default(T). For int, 0 or "0" is empty,
        /// while "abc" fails to convert and so is not empty.
        /// </summary>
        public override bool ValueIsEmpty(object value)
        {
            var changeType = TryChangeType(value);
            return changeType.IsSuccess && changeType.Value.Equals(default(T));
        }

        public override IDataValue DefaultValue { get { return ConstDataValue.Create(default(T), false); } }
    }

    [DebuggerDisplay("StringTypeRestriction()")]
    public class StringTypeRestriction : TypeRestriction<String>
    {
        /// <summary>
        /// For strings both null and "" count as empty; Convert.ChangeType returns null for a null
        /// input.
        /// </summary>
        public override bool ValueIsEmpty(object value)
        {
            var changeType = TryChangeType(value);
            return (changeType.IsSuccess && string.IsNullOrEmpty(changeType.Value));
        }
        /// <summary>
        /// Uses an empty string as the default rather than the null that default(string) would
        /// give.
        /// </summary>
        public override IDataValue DefaultValue { get { return ConstDataValue.Create(string.Empty, false); } }
    }

    public abstract class Restriction
    {
    }

    [DebuggerDisplay("PatternFacet({Pattern})")]
    public class PatternFacet : Facet
    {
        public string Pattern { get; set; }
    }

    public class FacetRestriction : Restriction
    {
        public void Add(Facet facet)
        {
            _facets.Add(facet);
        }

        public Facet[] Facets
        {
            // Builds a new array on every read, so changing it leaves the restriction unchanged.
            get { return _facets.ToArray(); }
        }

        private readonly List<Facet> _facets = new List<Facet>();
    }

    public class Facet
    { }

    public class BoundaryFacet : Facet
    {
        public Boundary Boundary { get; set; }
    }

    public class MinBoundaryFacet : BoundaryFacet
    { }

    public class MaxBoundaryFacet : BoundaryFacet
    { }

    public class TotalDigitsFacet : LengthFacet
    { }

    public class FractionDigitsFacet : LengthFacet
    { }
}
