/*
 * Holds the shared logic for ids built as parent chains: building child and portable ids,
 * structural equality, hashing, two orderings, navigation over INavigableByUniformId trees, and
 * conversion to text and to the raw variant. Most methods recurse through Parent, handle the root
 * first and then append the last segment, so string forms read root first with '/' between levels.
 * The resolution methods take an id that may be relative to some navigator and climb
 * ParentNavigator until they find a match or a resolvable parent, or pass the top. Segment-level
 * behaviour such as value formatting and matching is left to each segment's axis.
 */
using System.Collections.Generic;
using System.Text;
using Sollavo.Core.Values.Proxy;

namespace Sollavo.Core.UniformId
{
    public static class UniformIdExtensions
    {
        /// <summary>
        /// The id's own CreateChildId decides the concrete type of the child; this overload only
        /// wraps the axis and value in a segment.
        /// </summary>
        public static IUniformId CreateChildId(this IUniformId id, UniformIdAxis axis, object value)
        {
            return id.CreateChildId(new PortableIdSegment(axis, value));
        }

        /// <summary>
        /// Compare id structures.  
        /// if id1 or id2 are themselves portable, then the compare operator will use the segment compare for each as parents comare.  
        /// It is a fast comparer as it does not go up the uniform id structure to shortcut on parents
        /// </summary>
        public static int FastCompareTo(this IUniformId id1, IUniformId id2)
        {
            if (ReferenceEquals(id1, null))
            {
                return (ReferenceEquals(id2, null)) ? 0 : -1;
            }

            if (ReferenceEquals(id2, null))
            {
                return 1;
            }

            // The last segments are compared first, so ids ending in different segments order by
            // that segment alone: on one axis, A/Z sorts after B/Y because Z follows Y, whatever
            // the ancestors.
            var segmentCompare = id1.Segment.CompareTo(id2.Segment);
            if (segmentCompare != 0)
                return segmentCompare;

            if (id1.Parent != null && id2.Parent != null)
                return id1.Parent.CompareTo(id2.Parent);
            if (id1.Parent == null && id2.Parent == null)
                return 0;
            // When the segments match and only one id has a parent, the one with a parent sorts
            // first.
            if (id1.Parent != null)
                return -1;
            return 1;
        }

        /// <summary>
        /// Compare two UniformIdSegment structures.  
        /// </summary>
        /// <param name="segment1"></param>
        /// <param name="segment2"></param>
        /// <returns></returns>
        public static int CompareTo(this IUniformIdSegment segment1, IUniformIdSegment segment2)
        {
            // Axes are ordered before values, so segments on different axes never reach the value
            // comparison. Under the text comparison 10 sorts before 9 because '1' precedes '9',
            // and a null value sorts before any text.
            int axisCompare = segment1.Axis.CompareTo(segment2.Axis);
            if (axisCompare != 0)
                return axisCompare;
            // Values of the same axis are ordered by their ToString text with culture-sensitive
            // string compare, not by their native type. Segments of the value-less (relative) axes
            // hold null and compare equal.
            return string.Compare(segment1.Value?.ToString(), segment2.Value?.ToString());
        }

        public static int CompareTo(this IUniformId id1, IUniformId id2)
        {
            if (ReferenceEquals(id1, null))
            {
                return (ReferenceEquals(id2, null)) ? 0 : -1;
            }

            if (ReferenceEquals(id2, null))
            {
                return 1;
            }

            // Parents are compared before the last segment, which orders ids by their path from
            // the root: A/B and A/C have equal parents and fall through to B against C, while A/Z
            // sorts before B/A. When only one side has a parent, that side sorts first.
            if (id1.Parent != null && id2.Parent != null)
            {
                var parentCompare = id1.Parent.CompareTo(id2.Parent);
                if (parentCompare != 0)
                    return parentCompare;
            }
            else if (id1.Parent == null && id2.Parent == null)
                return id1.Segment.CompareTo(id2.Segment);
            else if (id1.Parent != null)
                return -1;
            else
                return 1;

            return id1.Segment.CompareTo(id2.Segment);
        }

        public static int GetHashCode(IUniformId obj)
        {
            // Combines the axis and value hashes of every level, recursing up to the root, where
            // the null parent adds 0; ids equal under IsEqualTo hash alike when their axes and
            // values hash consistently with their equality.
            if (ReferenceEquals(null, obj))
                return 0;
            IUniformIdSegment segment = obj.Segment;
            return (GetHashCode(obj.Parent)*397) ^ (segment != null ? segment.Axis.GetHashCode() : 0)*397 ^
                   (segment != null ? (segment.Value != null ? segment.Value.GetHashCode() : 0) : 0)*397;
        }

        public static bool IsEqualTo(this IUniformIdSegment segment1, IUniformIdSegment segment2)
        {
            // Axes are matched by reference; the value is matched with Equals. Segments of the
            // value-less (relative) axes hold null and match each other.
            return segment1.Axis == segment2.Axis && Equals(segment1.Value, segment2.Value);
        }

        public static bool IsEqualTo(this IUniformId id1, IUniformId id2)
        {
            if (ReferenceEquals(id1, null))
            {
                return ReferenceEquals(id2, null);
            }

            if (ReferenceEquals(id2, null))
            {
                return false;
            }

            // The last segments are checked first, which often rejects different ids without
            // walking up the chain.
            if (!id1.Segment.IsEqualTo(id2.Segment))
            {
                return false;
            }

            if ((ReferenceEquals(id1.Parent, null)) && (ReferenceEquals(id2.Parent, null)))
            {
                return true;
            }
            if ((!ReferenceEquals(id1.Parent, null)) && (!ReferenceEquals(id2.Parent, null)))
            {
                return id1.Parent.IsEqualTo(id2.Parent);
            }
            // Ids of different depth differ: the walk ends with one parent null and the other not.
            return false;        
        }

        public static bool Matches(this IUniformId idToResolve, IUniformId candidate)
        {
            // Matching is one-sided: the axis of idToResolve decides through its Matches whether
            // the candidate's segment fits, and it may set stopSearch to accept without checking
            // ancestors. Otherwise both chains are walked level by level and must reach their
            // roots together.
            if (idToResolve == null)
            {
                return candidate == null;
            }
            if (candidate == null)
            {
                return false;
            }
            bool stopSearch = false;
            if (idToResolve.Segment.Axis.Matches(idToResolve.Segment.Value, candidate.Segment, ref stopSearch))
            {
                if (stopSearch)
                {
                    return true;
                }
                if (idToResolve.Parent == null && candidate.Parent == null)
                {
                    return true;
                }
                if (idToResolve.Parent != null && candidate.Parent != null)
                {
                    return Matches(idToResolve.Parent, candidate.Parent);
                }
            }
            return false;
        }

        public static IUniformId GetParentId(this IUniformId id, UniformIdAxis parentAxis)
        {
            // The search starts at id itself, so an id already on parentAxis comes back unchanged;
            // axes are compared with ==, and null is returned when no level lies on the axis.
            while (id != null)
            {
                if (id.Segment.Axis == parentAxis)
                {
                    return id;
                }
                id = id.Parent;
            }
            return null;
        }

        public static IUniformId GetParentId(this INavigableByUniformId navigator, UniformIdAxis parentAxis)
        {
            return navigator.UniformId.GetParentId(parentAxis);
        }

        public static INavigableByUniformId GetParentNavigator(this INavigableByUniformId navigator, UniformIdAxis parentAxis)
        {
            // The same upward walk over navigators, returning the navigator node rather than its
            // id.
            while (navigator != null)
            {
                if (navigator.UniformId.Segment.Axis == parentAxis)
                {
                    return navigator;
                }
                navigator = navigator.ParentNavigator;
            }
            return null;
        }

        public static IHasUniformId GetChild(this INavigableByUniformId navigator, UniformIdAxis axis, object value)
        {
            return navigator.GetChild(new PortableIdSegment(axis, value));
        }

        /// <summary>
        /// Returns null when the navigator has no child for the segment; the overload below does
        /// the same for an axis and a value.
        /// </summary>
        public static IUniformId GetChildId(this INavigableByUniformId navigator, IUniformIdSegment segment)
        {
            IHasUniformId child = navigator.GetChild(segment);
            if (child != null)
            {
                return child.UniformId;
            }
            return null;
        }

        public static IUniformId GetChildId(this INavigableByUniformId navigator, UniformIdAxis axis, object value)
        {
            IHasUniformId child = navigator.GetChild(new PortableIdSegment(axis, value));
            if (child != null)
            {
                return child.UniformId;
            }
            return null;
        }

        /// <summary>
        /// Try to get the child id.
        /// This default implementation allows us to construct a new id if not found
        /// </summary>
        /// <param name="navigator"></param>
        /// <param name="segment"></param>
        /// <returns></returns>
        public static IUniformId ImplementNaiveGetChildId(this INavigableByUniformId navigator, IUniformIdSegment segment)
        {
            // When no child exists, an id is still built under the navigator's own id, so the
            // result is never null even though no node may carry it.
            IUniformId id = navigator.GetChildId(segment);
            return id ?? new UniformId(navigator.UniformId, segment);
        }

        /// <summary>
        /// This is one of the trickiest functions to get right.
        /// The IUniformId is relative to the context navigator, which might not even be the node from where we are trying to resolve this ID
        /// Many cases need to be supported
        /// 1) directly resolve IUniformId to this node
        /// 2) Go up the chain of ParentNavigators to find an ancestor that matches
        /// 3) Attempt to use the ParentNavigators to get to a similar parent, and then use the child and parent ID to resolve from there
        /// </summary>
        public static IHasUniformId ResolveId(this INavigableByUniformId navigator, IUniformId idToResolve)
        {
            // Each pass tries, from the current navigator, a direct match, then for relative ids a
            // match on an ancestor, then the navigator as the id's parent, then the id's parent
            // resolved recursively followed by its child. If all fail, the loop climbs one
            // ParentNavigator and returns null after the top. idToResolve must not be null.
            do
            {
                if (idToResolve.Matches(navigator.UniformId))
                {
                    return navigator;
                }
                // A relative axis ends the search here: only ancestors are tried for a direct
                // match, and the outer loop does not resume.
                if (idToResolve.Segment.Axis.IsRelative)
                {
                    while ((navigator = navigator.ParentNavigator) != null)
                    {
                        if (idToResolve.Matches(navigator.UniformId))
                        {
                            return navigator;
                        }
                    }
                    return null;
                }
                // For an id with no parent, Matches on the null parent is true only when the
                // navigator's own id is null.
                if (idToResolve.Parent.Matches(navigator.UniformId))
                {
                    return navigator.GetChild(idToResolve.Segment);
                }
                if (idToResolve.Parent != null)
                {
                    // The parent is resolved from the same navigator and may climb ancestors on
                    // its own; only a navigable result can supply the child.
                    IHasUniformId parent = ResolveId(navigator, idToResolve.Parent);
                    if (parent is INavigableByUniformId)
                    {
                        return ((INavigableByUniformId)parent).GetChild(idToResolve.Segment);
                    }
                }
                navigator = navigator.ParentNavigator;
            } while (navigator != null);
            return null;
        }

        /// <summary>
        /// Just un-relativize the provided IUniformId relative to current navigator.
        /// </summary>
        public static IUniformId MakeNonRelative(this INavigableByUniformId navigator, IUniformId idToResolve)
        {
            // Follows the same search order as ResolveId but builds ids instead of fetching nodes.
            // Results are portable copies, except a direct match, which returns the navigator's
            // own id; a null id returns null.
            bool isRelative = true;
            if (idToResolve == null)
                return null;
            while (isRelative)
            {
                if (idToResolve.Matches(navigator.UniformId))
                {
                    return navigator.UniformId;
                }
                if (idToResolve.Parent.Matches(navigator.UniformId))
                {
                    return navigator.UniformId.CreatePortableId(idToResolve.Segment);
                }
                if (idToResolve.Parent != null)
                {
                    IUniformId parent = MakeNonRelative(navigator, idToResolve.Parent);
                    // The resolved parent is already non-relative, so the last segment is
                    // appended to it.
                    if (parent != null)
                    {
                        return parent.CreatePortableId(idToResolve.Segment);
                    }
                }
                // Nothing resolved at this level, so the next ancestor is tried; isRelative
                // becomes false only after the top is passed.
                navigator = navigator.ParentNavigator;
                isRelative = navigator != null;
            }

            return null;
        }

        public static IUniformId GetRootId(this IUniformId id)
        {
            // Requires a non-null id; the root is the node whose Parent is null.
            while (id.Parent != null)
            {
                id = id.Parent;
            }
            return id;
        }

        /// <summary>
        /// Do all ids have the same root ancestor?
        /// </summary>
        /// <param name="id"></param>
        /// <param name="context"></param>
        public static bool SharesSameRoot(this IUniformId id, IUniformId context)
        {
            // Roots are compared by reference, so two separately built but equal roots count as
            // different.
            return ReferenceEquals(id.GetRootId(), context.GetRootId());
        }

        public static IUniformId CreateRelativeId(this IUniformId id, UniformIdAxis relativeTo)
        {
            // Replaces everything from the nearest level on relativeTo upward with one
            // relative-axis segment holding null, then rebuilds the lower levels as portable ids:
            // Root/Container:S/Data:X taken relative to the Container axis becomes a relative
            // segment followed by Data:X. Either id or one of its ancestors must lie on
            // relativeTo, since the recursion reads Segment from each parent.
            if (id.Segment.Axis == relativeTo)
            {
                return new PortableId(null, UniformId.RelativeUniformIdAxis, null);
            }
            return CreateRelativeId(id.Parent, relativeTo).CreatePortableId(id.Segment);
        }  

        public static IUniformId CreatePortableId(this IUniformId id)
        {
            // Rebuilds the whole chain as PortableId nodes through the two-argument overload; a
            // null parent ends the recursion, so a root becomes a PortableId with no parent.
            return id.Parent.CreatePortableId(id.Segment);
        }

        public static IUniformId CreatePortableId(this IUniformId parent, IUniformIdSegment lastSegment)
        {
            // The cast holds because every id built by these overloads is a PortableId.
            PortableId portableId = (parent != null) ? (PortableId)parent.CreatePortableId() : null;
            return new PortableId(portableId, lastSegment.Axis, lastSegment.Value);
        }

        public static IUniformId CreatePortableId(this IUniformId parent, UniformIdAxis axis, object value)
        {
            PortableId portableId = (parent != null) ? (PortableId)parent.CreatePortableId() : null;
            return new PortableId(portableId, axis, value);
        }

        public static void UniformIdDebugString(this IUniformId id, StringBuilder dest)
        {
            // Writes axis:value for each level, root first with '/' between; a null value adds
            // nothing after the colon.
            if (id.Parent != null)
            {
                id.Parent.UniformIdDebugString(dest);
                dest.Append('/');
            }
            dest.Append(id.Segment.Axis);
            dest.Append(':');
            dest.Append(id.Segment.Value);
        }

        public static string UniformIdDebugString(this IUniformId id)
        {
            StringBuilder buff = new StringBuilder();
            id.UniformIdDebugString(buff);
            return buff.ToString();
        }

        public static void ToXPath(this IUniformId id, StringBuilder dest)
        {
            if (id.Parent != null)
            {
                id.Parent.ToXPath(dest);
                dest.Append('/');
            }

            // Each axis formats its own segment value; the XPath, REST and canonical forms differ
            // only in this per-axis call.
            id.Segment.Axis.ToXPath(id.Segment.Value, dest);
        }

        public static void ToREST(this IUniformId id, StringBuilder dest)
        {
            if (id.Parent != null)
            {
                id.Parent.ToREST(dest);
                dest.Append('/');
            }

            id.Segment.Axis.ToREST(id.Segment.Value, dest);
        }

        public static void ToCanonicalString(this IUniformId id, StringBuilder dest)
        {
            if (id.Parent != null)
            {
                id.Parent.ToCanonicalString(dest);
                dest.Append('/');
            }

            id.Segment.Axis.ToCanonicalString(id.Segment.Value, dest);
        }

        public static string ToXPath(this IUniformId id)
        {
            StringBuilder buff = new StringBuilder();
            id.ToXPath(buff);
            return buff.ToString();
        }

        public static string ToREST(this IUniformId id)
        {
            StringBuilder buff = new StringBuilder();
            id.ToREST(buff);
            return buff.ToString();
        }

        public static string ToCanonicalString(this IUniformId id)
        {
            StringBuilder buff = new StringBuilder();
            id.ToCanonicalString(buff);
            return buff.ToString();
        }

        public static TValue ToRawVariant<TValue>(this IUniformId id)
        {
            // Produces a list of enhanced values, root first, each holding the axis's raw form of
            // the value with the axis number as extra data; UniformId.FromRawVariant reverses
            // this. A null id gives an empty list.
            List<TValue> segments = new List<TValue>();
            AddIdSegments(id, segments);
            return ValueProxy<TValue>.CreateFromList(segments);
        }

        private static void AddIdSegments<TValue>(IUniformId id, IList<TValue> segments)
        {
            if (id == null)
            {
                return;
            }
            // Recursing before the Add puts ancestors ahead of their children in the list.
            AddIdSegments(id.Parent, segments);
            TValue enhancedValue = ValueProxy<TValue>.CreateEnhancedValue(
                                        id.Segment.Axis.ToRawVariant<TValue>(id.Segment.Value),
                                        ValueProxy<TValue>.Create(id.Segment.Axis.AxisId)
                                        );
            segments.Add(enhancedValue);
        }
    }
}
