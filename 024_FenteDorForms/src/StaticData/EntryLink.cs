/*
 * Represents a link from one entry to another, with each end held as an ElementReference, plus the
 * calculation kind applied at the target. Ends can be given as references or as package, module,
 * form and entry ids, and the kind defaults to ChangeValue. Two links are equal when both ends
 * compare equal with ElementReference's == operator. The calculation kind takes no part in
 * equality or in the hash code.
 */
using System;
using System.Diagnostics;
using System.Linq;
using FenteDor.Forms.Core;

namespace FenteDor.Forms.StaticData
{
    [DebuggerDisplay("EntryLink( From:{FromPackageId}:{FromModuleId}:{FromFormId}:{FromEntryId} To:{ToPackageId}:{ToModuleId}:{ToFormId}:{ToEntryId} )")]
    public class EntryLink : IEquatable<EntryLink>
    {
        /// <summary>
        /// The two ends are fixed after construction, and only the calculation kind can change.
        /// </summary>
        private readonly ElementReference _fromReference;
        private readonly ElementReference _toReference;
        private CalculationKind _toCalculationKind;

        public EntryLink(
            int fromPackage, int fromModule, int fromForm, int fromEntry,
            int toPackage, int toModule, int toForm, int toEntry)
            : this(
            fromPackage, fromModule, fromForm, fromEntry,
            toPackage, toModule, toForm, toEntry,
            CalculationKind.ChangeValue)
        {
        }

        /// <summary>
        /// Builds both ends with ElementReference.Create from the four ids of each.
        /// </summary>
        public EntryLink(
            int fromPackage, int fromModule, int fromForm, int fromEntry, 
            int toPackage, int toModule, int toForm, int toEntry, 
            CalculationKind kind)
        {
            _fromReference = ElementReference.Create(fromPackage, fromModule, fromForm, fromEntry);
            _toReference = ElementReference.Create(toPackage, toModule, toForm, toEntry);
            _toCalculationKind = kind;
        }

        public EntryLink(ElementReference fromElement, ElementReference toElement)
            : this(fromElement, toElement, CalculationKind.ChangeValue)
        {
        }

        /// <summary>
        /// Stores the given references as they are, so the link shares them with the caller.
        /// </summary>
        public EntryLink(ElementReference fromElement, ElementReference toElement, CalculationKind kind)
        {
            _fromReference = fromElement;
            _toReference = toElement;
            _toCalculationKind = kind;
        }

        public int FromPackageId
        {
            get
            {
                return _fromReference.PackageId;
            }
        }

        public int FromModuleId
        {
            get
            {
                return _fromReference.ModuleId;
            }
        }

        public int FromFormId
        {
            get
            {
                return _fromReference.FormId;
            }
        }

        public int FromEntryId
        {
            get
            {
                return _fromReference.EntryId;
            }
        }

        public int ToPackageId
        {
            get
            {
                return _toReference.PackageId;
            }
        }

        public int ToModuleId
        {
            get
            {
                return _toReference.ModuleId;
            }
        }

        public int ToFormId
        {
            get
            {
                return _toReference.FormId;
            }
        }

        public int ToEntryId
        {
            get
            {
                return _toReference.EntryId;
            }
        }

        public ElementReference FromElementReference
        {
            get
            {
                return _fromReference;
            }
        }

        public ElementReference ToElementReference
        {
            get
            {
                return _toReference;
            }
        }

        public CalculationKind ToCalculationKind
        {
            get
            {
                return _toCalculationKind;
            }
            set
            {
                _toCalculationKind = value;
            }
        }

        /// <summary>
        /// Only another EntryLink can be equal. The cast makes the EntryLink overload of == do the
        /// comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            return (obj is EntryLink) && (EntryLink)obj == this;
        }

        public bool Equals(EntryLink other)
        {
            return this == other;
        }

        /// <summary>
        /// Sums the hash codes of the two ends, which agrees with equality since both look only at
        /// the ends. A link with its ends swapped gets the same hash but is not equal.
        /// </summary>
        public override int GetHashCode()
        {
            return ((long)(_fromReference.GetHashCode() + _toReference.GetHashCode())).GetHashCode();
        }
        public static bool operator ==(EntryLink linkA, EntryLink linkB)
        {
            // Both sides are cast to object so that the null checks use reference comparison
            // instead of calling this operator again.
            object objectA = linkA;
            object objectB = linkB;
            if (objectA == null && objectB == null)
            {
                return true;
            }
            else if (objectA == null && objectB != null)
            {
                return false;
            }
            else if (objectA != null && objectB == null)
            {
                return false;
            }
            else
            {
                // Both ends must match and the calculation kind is ignored, so links that differ
                // only in kind are equal.
                bool from = linkA.FromElementReference == linkB.FromElementReference;
                bool to = linkA.ToElementReference == linkB.ToElementReference;
                return (from && to);
            }
        }

        public static bool operator !=(EntryLink linkA, EntryLink linkB)
        {
            return !(linkA == linkB);
        }

        /// <summary>
        /// Compares a link with any object through Equals(object), which is called on linkA, so
        /// linkA must not be null.
        /// </summary>
        public static bool operator ==(EntryLink linkA, object obj)
        {
            return linkA.Equals(obj);
        }

        public static bool operator !=(EntryLink linkA, object obj)
        {
            return !linkA.Equals(obj);
        }
    }
}
