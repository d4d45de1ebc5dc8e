/*
 * Interns uniform ids into a tree of cache levels keyed by segment, with each distinct id stored
 * once as a numbered leaf, so ids and references can be written as integer indexes. Callers add
 * ids directly, through references, or by passing this object as a visitor over static formulas.
 * WriteTableToStreamAndReindex then writes the tree and renumbers the leaves in the order it walks
 * them, and ReadTableFromStream rebuilds the same tree and numbering from such a stream. Stored
 * numbers are a leaf index plus one, with 0 reserved for null, and _leaves is re-sorted by index
 * so a stored number maps straight back to its id. The reference readers and writers put the
 * reference type first, then the id number, then fields that depend on the type, in both a
 * record-stream form and a compact binary form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JetBrains.Annotations;
using System.Linq;
using Sollavo.Core;
using Sollavo.Core.IO;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Core.Values;
using Sollavo.Runtime.Calculation.Formulas.Static;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Structure.Forms.Active;
using Sollavo.Runtime.Structure.Forms.Static.Standard;

namespace Sollavo.Runtime.Structure.Forms.Common
{
    /// <summary>
    /// Visits static formulas only to collect the ids of the references it meets; values, functions
    /// and flow control are ignored, and every visit returns null.
    /// </summary>
    public class UniformIdCache : IStaticFormulaVisitor
    {
        /// <summary>
        /// The root has no segment and so no id of its own; an id without a parent becomes a leaf
        /// directly on the root, and a deeper id hangs under one child level per ancestor segment.
        /// </summary>
        private readonly CacheLevel _root = new CacheLevel(null, null);
        /// <summary>
        /// Holds every leaf in the tree; once a table has been written or read, its list position
        /// equals CacheIndex, which the index-based lookups below rely on.
        /// </summary>
        private IList<CacheLeaf> _leaves = new List<CacheLeaf>();
        /// <summary>
        /// Counts the adds that found an existing leaf instead of creating one.
        /// </summary>
        private int _hitCount;

        /// <summary>
        /// Lets CacheLevel.ReadFromStream append leaves to this list while it rebuilds the tree.
        /// </summary>
        private IList<CacheLeaf> Leaves
        {
            get { return _leaves; }
        }

        #region IStaticFormulaVisitor

        public void VisitFormula(
            int numComponents
            )
        {
            // Do Nothing
        }

        public FlowControl VisitValue(
            RawValue value
            )
        {
            return null;
        }

        public FlowControl VisitReference(
            IReference reference
            )
        {
            // Note we don't check flags for which references we'll need to save/restore
            Add(reference);
            return null;
        }

        public FlowControl VisitFunction(
            FunctionId functionId,
            int numArguments
            )
        {
            return null;
        }

        public FlowControl VisitFlowControl(
            FlowControl flow
            )
        {
            return null;
        }

        #endregion

        // An index of 0 means null, actual entries are numbered starting at 1,
        // so when we add some stuff, we need to add 1 to the actual index.

        public int? Add(
            [CanBeNull] IUniformId id
            )
        {
            // A null id yields null here, unlike the stream writers, which write 0 for null.
            if (id == null)
                return null;
            CacheLeaf leaf = _root.Add(this, id, false);
            // Example: the first id ever added becomes leaf 0 and is returned as 1; adding an
            // equal id again finds the same leaf, bumps the hit count and returns 1 again.
            return leaf.CacheIndex + 1;
        }

        private void IncHitCount()
        {
            _hitCount++;
        }

        private CacheLeaf CreateLeaf(
            CacheLevel cacheLevel,
            IUniformIdSegment segment
            )
        {
            // The new leaf takes the next free position, Leaves.Count, so position and index stay
            // aligned while the list is in index order; after a table of three leaves, the next
            // new id gets index 3.
            CacheLeaf leaf = new CacheLeaf(Leaves.Count, cacheLevel, segment);
            Leaves.Add(leaf);
            return leaf;
        }

        /// <summary>
        /// Renumbers every leaf in write order, where a level's child levels and their leaves come
        /// before its own leaves. Example: add a root-level id r (index 0), then p/q (index 1);
        /// writing visits level p first, so q becomes 0 and r becomes 1, and Add(r) returns 2
        /// afterwards instead of 1. Numbers handed out before this call no longer match the written
        /// table.
        /// </summary>
        public void WriteTableToStreamAndReindex(IStreamWriter<RawValue> writer)
        {
            int nextCacheIndex = 0;
            _root.WriteToStream(writer, false, ref nextCacheIndex);

            // Re-sorts the list so that each position equals the new index, which
            // ReadUniformIdFromStream, GetId and ReadReferenceFromBinaryReader depend on.
            _leaves = _leaves.OrderBy(v => v.CacheIndex).ToList();
        }

        public void WriteUniformIdToStream(
            IStreamWriter<RawValue> writer,
            IUniformId uniformId
            )
        {
            // A null id is written as 0, and any other id as its leaf index plus one, with the id
            // added first if it has not been seen.
            if (uniformId == null)
                writer.Write(0);
            else
            {
                CacheLeaf index = _root.Add(this, uniformId, false);
                if (index == null)
                    throw new InvalidOperationException("UniformIdCache not current!");
                int value = index.CacheIndex;
                writer.Write(value + 1);
            }
        }

        public IUniformId ReadUniformIdFromStream<TValue>(
            IStreamReader<TValue> reader
            )
        {
            // Reverses WriteUniformIdToStream: 0 means null and n means list position n - 1, so a
            // table must have been read or reindexed first.
            int value = reader.ReadInt();
            if (value == 0)
                return null;
            value--;
            return _leaves[value].UniformId;
        }

        public IUniformId GetId(
            int index
            )
        {
            // Any index below 1, including negative ones, maps to null; larger values follow the
            // same plus-one rule as the stream readers.
            if (index < 1)
                return null;
            index--;
            return _leaves[index].UniformId;
        }

        public void WriteReferenceToStream(
            IStreamWriter<RawValue> writer,
            IReference reference
            )
        {
            // Record layout is a 0 for a null reference; otherwise the reference type, the id
            // number, and then extra fields for the two matrix kinds. ReadReferenceFromStream
            // reads the record back in this same order.
            if (reference == null)
                writer.Write(0);
            else
            {
                CacheLeaf index = _root.Add(this, reference.ReferenceUniformId, false);
                if (index == null)
                    throw new InvalidOperationException("UniformIdCache not current!");
                int value = index.CacheIndex;

                writer.Write((int)reference.ReferenceType);
                writer.Write(value + 1);

                switch (reference.ReferenceType)
                {
                    case ReferenceType.SimpleMatrixCell:
                        IMatrixCellReference matrixCellReference = (IMatrixCellReference)reference;
                        // Bit 0 marks an absolute row and bit 1 an absolute column, so a reference
                        // with only its column absolute writes 2.
                        int matrixCellFlags =
                            (matrixCellReference.RowIsAbsolute ? (1 << 0) : 0) |
                            (matrixCellReference.ColumnIsAbsolute ? (1 << 1) : 0)
                            ;
                        writer.Write(matrixCellFlags);
                        break;
                    case ReferenceType.SimpleMatrixRange:
                        IMatrixRangeReference matrixRangeReference = (IMatrixRangeReference)reference;
                        // The range corners are written as row1, column1, row2, column2, followed
                        // by the four absolute flags in bits 0 to 3; a range with all four
                        // absolute writes 15.
                        writer.Write(matrixRangeReference.Range.Row1);
                        writer.Write(matrixRangeReference.Range.Column1);
                        writer.Write(matrixRangeReference.Range.Row2);
                        writer.Write(matrixRangeReference.Range.Column2);
                        int matrixRangeFlags =
                            (matrixRangeReference.Row1IsAbsolute ? (1 << 0) : 0) |
                            (matrixRangeReference.Column1IsAbsolute ? (1 << 1) : 0) |
                            (matrixRangeReference.Row2IsAbsolute ? (1 << 2) : 0) |
                            (matrixRangeReference.Column2IsAbsolute ? (1 << 3) : 0)
                            ;
                        writer.Write(matrixRangeFlags);
                        break;
                    case ReferenceType.SimpleLocal:
                    case ReferenceType.Indirect:
                        // Nothing more to do..
                        break;
                    default:
                        // Other reference types throw here, and the reader has no layout for them
                        // either.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Must mirror WriteReferenceToStream field for field. The id is read after the type for
        /// every kind.
        /// </summary>
        public IReference ReadReferenceFromStream<TValue>(
            IStreamReader<TValue> reader,
            IUniformId context,
            IReferenceCreator creator
            )
        {
            // A leading 0 is the marker written for a null reference; any other value is cast to
            // ReferenceType.
            int indexReferenceType = reader.ReadInt();
            if (indexReferenceType == 0)
                return null;
            ReferenceType type = (ReferenceType)indexReferenceType;
            // The id is resolved through the same plus-one table lookup as plain ids, for every
            // kind, before any kind-specific fields are read.
            IUniformId id = ReadUniformIdFromStream(reader);

            switch (type)
            {
                case ReferenceType.SimpleLocal:
                    IUniformId subContext = id;
                    return creator.CreateSimpleReference(context, subContext);
                case ReferenceType.Indirect:
                    IUniformId indirectId = id;
                    return creator.CreateIndirectReference(context, indirectId);
                case ReferenceType.SimpleMatrixCell:
                    // Decodes the flag bits set by WriteReferenceToStream, with bit 0 for the row
                    // and bit 1 for the column.
                    int matrixCellFlags = reader.ReadInt();
                    return creator.CreateMatrixCellReference(
                        context,
                        id,
                        (matrixCellFlags & (1 << 0)) != 0,
                        (matrixCellFlags & (1 << 1)) != 0
                        );
                case ReferenceType.SimpleMatrixRange:
                    int row1 = reader.ReadInt();
                    int column1 = reader.ReadInt();
                    int row2 = reader.ReadInt();
                    int column2 = reader.ReadInt();
                    // The flags come after the four coordinates, matching the order in which they
                    // were written.
                    int matrixRangeFlags = reader.ReadInt();
                    return creator.CreateRangeReference(
                        context,
                        id,
                        new MatrixRange(row1, column1, row2, column2),
                        (matrixRangeFlags & (1 << 0)) != 0,
                        (matrixRangeFlags & (1 << 1)) != 0,
                        (matrixRangeFlags & (1 << 2)) != 0,
                        (matrixRangeFlags & (1 << 3)) != 0
                        );
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public int GetIndexForUniformId(
            IUniformId uniformId
            )
        {
            // Passing findOnly makes the tree walk return null at the first missing level or leaf
            // instead of creating it. That null becomes the exception below, so the id must
            // already be cached.
            CacheLeaf index = _root.Add(this, uniformId, true);
            if (index == null)
                throw new InvalidOperationException("UniformIdCache not current!");
            int value = index.CacheIndex;

            // Returns the same plus-one number that the writers store.
            return value + 1;
        }

        public void Add(
            IReference reference
            )
        {
            // Only the reference's id is cached; ranges and flags are not. Reference types outside
            // these four throw.
            switch (reference.ReferenceType)
            {
                case ReferenceType.SimpleLocal:
                case ReferenceType.Indirect:
                case ReferenceType.SimpleMatrixCell:
                case ReferenceType.SimpleMatrixRange:
                    Add(reference.ReferenceUniformId);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public IReference ReadReferenceFromBinaryReader(
            BinaryReader reader,
            IUniformId formContext
            )
        {
            // This binary form stores the type and id as 7-bit encoded unsigned integers, the
            // matrix flags as one byte, and the range coordinates as 7-bit encoded values.
            uint oReferenceType = reader.Read7BitEncodedUInt();
            if (oReferenceType == 0)
                return null;
            ReferenceType referenceType = (ReferenceType)oReferenceType;

            int referenceId = (int)reader.Read7BitEncodedUInt();
            // The stored number minus one is used directly as a position in _leaves, so the table
            // must be loaded or reindexed before reading.
            referenceId--;
            CacheLeaf leaf = _leaves[referenceId];

            switch (referenceType)
            {
                case ReferenceType.SimpleLocal:
                    // Every case builds its reference through the shared static model creator with
                    // the given form context.
                    return StaticModelReferenceCreator.Creator.CreateSimpleReference(
                        formContext, leaf.UniformId);
                case ReferenceType.Indirect:
                    return StaticModelReferenceCreator.Creator.CreateIndirectReference(
                        formContext, leaf.UniformId);
                case ReferenceType.SimpleMatrixCell:
                    int matrixCellFlags = reader.ReadByte();
                    return StaticModelReferenceCreator.Creator.CreateMatrixCellReference(
                        formContext,
                        leaf.UniformId,
                        (matrixCellFlags & (1 << 0)) != 0,
                        (matrixCellFlags & (1 << 1)) != 0
                        );
                case ReferenceType.SimpleMatrixRange:
                    int row1 = (int)reader.Read7BitEncodedUInt();
                    int column1 = (int)reader.Read7BitEncodedUInt();
                    int row2 = (int)reader.Read7BitEncodedUInt();
                    int column2 = (int)reader.Read7BitEncodedUInt();
                    int matrixRangeFlags = reader.ReadByte();
                    MatrixRange range = MatrixRange.Create(
                        MatrixPos.Create(row1, column1), MatrixPos.Create(row2, column2));
                    return StaticModelReferenceCreator.Creator.CreateRangeReference(
                        formContext,
                        leaf.UniformId,
                        range,
                        (matrixRangeFlags & (1 << 0)) != 0,
                        (matrixRangeFlags & (1 << 1)) != 0,
                        (matrixRangeFlags & (1 << 2)) != 0,
                        (matrixRangeFlags & (1 << 3)) != 0
                        );
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public int WriteReferenceToBinaryWriter(
            BinaryWriter writer,
            IReference reference
            )
        {
            // As in the record-stream writer, an id that has not been seen is added here.
            CacheLeaf index = _root.Add(this, reference.ReferenceUniformId, false);
            if (index == null)
                throw new InvalidOperationException("UniformIdCache not current!");
            // Index plus one keeps 0 free as the null marker that the binary reader checks for.
            int value = index.CacheIndex;

            // The size sums the byte counts returned by each 7-bit write, plus one for each flag
            // byte. If the type and id each take one byte, a simple local reference returns 2.
            int size = writer.Write7BitEncodedUInt((uint)reference.ReferenceType);
            size += writer.Write7BitEncodedUInt((uint)(value + 1));

            switch (reference.ReferenceType)
            {
                case ReferenceType.SimpleLocal:
                case ReferenceType.Indirect:
                    // Nothing more to do..
                    break;
                case ReferenceType.SimpleMatrixCell:
                    {
                        IMatrixCellReference matrixCellReference = (IMatrixCellReference)reference;
                        int matrixCellFlags =
                            (matrixCellReference.RowIsAbsolute ? (1 << 0) : 0) |
                            (matrixCellReference.ColumnIsAbsolute ? (1 << 1) : 0)
                            ;

                        // Counts the single flag byte written next.
                        size++;
                        writer.Write((byte)matrixCellFlags);
                    }
                    break;
                case ReferenceType.SimpleMatrixRange:
                    {
                        IMatrixRangeReference matrixRangeReference = (IMatrixRangeReference)reference;
                        // Coordinates are cast to uint for 7-bit encoding, and the reader casts
                        // them back to int.
                        size += writer.Write7BitEncodedUInt((uint)matrixRangeReference.Range.Row1);
                        size += writer.Write7BitEncodedUInt((uint)matrixRangeReference.Range.Column1);
                        size += writer.Write7BitEncodedUInt((uint)matrixRangeReference.Range.Row2);
                        size += writer.Write7BitEncodedUInt((uint)matrixRangeReference.Range.Column2);
                        int matrixRangeFlags =
                            (matrixRangeReference.Row1IsAbsolute ? (1 << 0) : 0) |
                            (matrixRangeReference.Column1IsAbsolute ? (1 << 1) : 0) |
                            (matrixRangeReference.Row2IsAbsolute ? (1 << 2) : 0) |
                            (matrixRangeReference.Column2IsAbsolute ? (1 << 3) : 0)
                            ;
                        size++;
                        writer.Write((byte)matrixRangeFlags);
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            return size;
        }

        public void ReadTableFromStream(
            IStreamReader<RawValue> reader
            )
        {
            int nextLeafCacheIndex = 0;
            // The root is read with readLevelSegment false because the writer stores no segment
            // for it. Leaves receive their indexes in the same order the writer assigned them, so
            // stored numbers resolve to the same ids.
            _root.ReadFromStream(this, reader, false, 0, ref nextLeafCacheIndex);

            // Sorts the list so each position equals its leaf index, which the lookups need.
            _leaves = _leaves.OrderBy(v => v.CacheIndex).ToList();
        }

        /// <summary>
        /// This is a structure of cache levels and leaves, designed so we can serialize it
        /// efficiently.
        /// </summary>
        private class CacheLevel
        {
            /// <summary>
            /// One shared comparer is used for every dictionary in the tree, so segments are
            /// matched through the comparer rather than by instance.
            /// </summary>
            private static readonly UniformIdSegmentEqualityComparer _comparer =
                new UniformIdSegmentEqualityComparer();
            private readonly CacheLevel _parent;
            /// <summary>
            /// Child levels are keyed by segment; this stays null until the first child is added or
            /// read.
            /// </summary>
            private Dictionary<IUniformIdSegment, CacheLevel> _children;
            /// <summary>
            /// Leaves directly under this level are keyed by their last segment; this stays null
            /// until the first leaf is added or read.
            /// </summary>
            private Dictionary<IUniformIdSegment, CacheLeaf> _leaves;

            /// <summary>
            /// Holds the parent's id extended by this level's segment; it is null for the root,
            /// which has no segment.
            /// </summary>
            internal PortableId _uniformId;

            public CacheLevel(
                CacheLevel parent,
                IUniformIdSegment segment
                )
            {
                _parent = parent;

                // Levels read from a stream are created with a null segment and get their id in
                // ReadFromStream once the segment value has been read.
                if (segment != null)
                    _uniformId = new PortableId(_parent?._uniformId, segment);
            }

            public void ReadFromStream(
                UniformIdCache cache,
                IStreamReader<RawValue> reader,
                bool readLevelSegment,
                int axisId,
                ref int nextLeafIndex
                )
            {
                // Each level's stream layout is its segment value (omitted for the root), then
                // child groups, each with an axis id, a count and the children in turn, then leaf
                // groups, each with an axis id, a count and the leaf segment values.
                if (readLevelSegment)
                    _uniformId = new PortableId(_parent?._uniformId, ReadSegmentFromStream(axisId, reader));

                // A count of zero leaves _children null, just as on a level that never had
                // children.
                int numChildAxies = reader.ReadInt();
                if (numChildAxies > 0)
                {
                    // Built with the segment comparer, like the dictionaries created by
                    // AddChild and AddLeaf.
                    _children = new Dictionary<IUniformIdSegment, CacheLevel>(_comparer);
                    for (int i = 0; i < numChildAxies; i++)
                    {
                        int childAxisId = reader.ReadInt();
                        int numChildren = reader.ReadInt();
                        for (int j = 0; j < numChildren; j++)
                        {
                            CacheLevel child = new CacheLevel(this, null);
                            child.ReadFromStream(cache, reader, true, childAxisId, ref nextLeafIndex);
                            // Dictionary.Add throws if two children with equal segments are read
                            // under one level.
                            _children.Add(child._uniformId.Segment, child);
                        }
                    }
                }

                int numLeafAxies = reader.ReadInt();
                if (numLeafAxies > 0)
                {
                    _leaves = new Dictionary<IUniformIdSegment, CacheLeaf>(_comparer);
                    for (int i = 0; i < numLeafAxies; i++)
                    {
                        int leafAxis = reader.ReadInt();
                        int totalLeaves = reader.ReadInt();
                        for (int j = 0; j < totalLeaves; j++)
                        {
                            IUniformIdSegment segment = ReadSegmentFromStream(leafAxis, reader);
                            // Indexes are handed out in read order, which is the same depth-first
                            // order in which WriteToStream assigns them.
                            CacheLeaf leaf = new CacheLeaf(
                                nextLeafIndex++,
                                this,
                                segment
                                );
                            cache.Leaves.Add(leaf);
                            _leaves.Add(leaf.UniformId.Segment, leaf);
                        }
                    }
                }
            }

            private static IUniformIdSegment ReadSegmentFromStream(
                int axisId,
                IStreamReader<RawValue> reader
                )
            {
                // The axis comes from the group header, so each segment on the stream carries only
                // its value.
                UniformIdAxis axis = UniformIdAxis.FindById(axisId);
                IUniformIdSegment segment = new PortableIdSegment(axis, axis.ReadValueFromStream(reader));
                return segment;
            }

            public void WriteToStream(
                IStreamWriter<RawValue> writer,
                bool writeLevelSegment,
                ref int nextCacheIndex
                )
            {
                if (writeLevelSegment)
                    _uniformId.Segment.Axis.WriteValueToStream(writer, _uniformId.Segment.Value);

                if (_children != null)
                {
                    // Grouping by axis id lets each axis id be written once per group; for
                    // example, three children on two axes produce 2 groups.
                    IGrouping<int, CacheLevel>[] groups = _children.Values.GroupBy(
                        level => level._uniformId.Segment.Axis.AxisId).ToArray();
                    writer.Write(groups.Length);
                    foreach (IGrouping<int, CacheLevel> group in groups)
                    {
                        CacheLevel[] items = group.ToArray();
                        writer.Write(group.Key);
                        writer.Write(items.Length);
                        foreach (CacheLevel cacheLevel in items)
                            cacheLevel.WriteToStream(writer, true, ref nextCacheIndex);
                    }
                }
                else
                    writer.Write(0);

                if (_leaves != null)
                {
                    IGrouping<int, CacheLeaf>[] groups = _leaves.Values.GroupBy(
                        level => level.UniformId.Segment.Axis.AxisId).ToArray();
                    writer.Write(groups.Length);
                    foreach (IGrouping<int, CacheLeaf> group in groups)
                    {
                        CacheLeaf[] leaves = group.ToArray();
                        writer.Write(group.Key);
                        writer.Write(leaves.Length);
                        foreach (CacheLeaf leaf in leaves)
                            leaf.WriteToStream(writer, ref nextCacheIndex);
                    }
                }
                else
                    writer.Write(0);
            }

            /// <summary>
            /// Walks the id's ancestors from the outermost down, creating levels as needed, then
            /// finds or creates the leaf for the id's last segment. With findOnly it creates
            /// nothing and returns null at the first missing step. Example: id p/q/r goes from the
            /// root to level p, then to level p/q, then to leaf r.
            /// </summary>
            public CacheLeaf Add(
                UniformIdCache cache,
                IUniformId id,
                bool findOnly
                )
            {
                if (id.Parent != null)
                {
                    CacheLevel parent = AddParent(id.Parent, findOnly);
                    if (findOnly && parent == null)
                        return null;
                    return parent.AddLeaf(cache, id.Segment, findOnly);
                }
                return AddLeaf(cache, id.Segment, findOnly);
            }

            private CacheLeaf AddLeaf(
                UniformIdCache cache,
                IUniformIdSegment segment,
                bool findOnly
                )
            {
                if (_leaves == null)
                {
                    // With findOnly set, a level that has no leaves cannot contain the id.
                    if (findOnly)
                        return null;
                    _leaves = new Dictionary<IUniformIdSegment, CacheLeaf>(_comparer);
                }

                CacheLeaf leaf;
                if (!_leaves.TryGetValue(segment, out leaf))
                {
                    if (findOnly)
                        return null;
                    // The cache assigns the index and also records the leaf in its list.
                    leaf = cache.CreateLeaf(this, segment);
                    _leaves.Add(segment, leaf);
                }
                else
                    cache.IncHitCount();

                return leaf;
            }

            /// <summary>
            /// Recurses to the outermost ancestor first so each level is found or created under its
            /// own parent, starting from the level it is called on, which is the root.
            /// </summary>
            private CacheLevel AddParent(
                IUniformId id,
                bool findOnly
                )
            {
                if (id.Parent != null)
                {
                    CacheLevel parent = AddParent(id.Parent, findOnly);
                    if (findOnly && parent == null)
                        return null;
                    return parent.AddChild(id.Segment, findOnly);
                }
                return AddChild(id.Segment, findOnly);
            }

            /// <summary>
            /// Finds or creates the child level for one segment; a new child builds its id from
            /// this level's id.
            /// </summary>
            private CacheLevel AddChild(
                IUniformIdSegment segment,
                bool findOnly
                )
            {
                if (_children == null)
                {
                    if (findOnly)
                        return null;
                    _children = new Dictionary<IUniformIdSegment, CacheLevel>(_comparer);
                }

                CacheLevel level;
                if (!_children.TryGetValue(segment, out level))
                {
                    if (findOnly)
                        return null;
                    level = new CacheLevel(this, segment);
                    _children.Add(segment, level);
                }

                return level;
            }
        }

        private class CacheLeaf
        {
            /// <summary>
            /// Holds the full cached id, rebuilt from the parent level's id and the leaf's segment.
            /// </summary>
            public readonly PortableId UniformId;
            private readonly CacheLevel _parent;
            /// <summary>
            /// Set when the leaf is created or read, and reassigned by WriteToStream when a table
            /// is written.
            /// </summary>
            private int _cacheIndex;

            public CacheLeaf(
                int index,
                CacheLevel parent,
                IUniformIdSegment segment
                )
            {
                _cacheIndex = index;
                _parent = parent;

                UniformId = new PortableId(_parent._uniformId, segment);
            }

            public int CacheIndex
            {
                get { return _cacheIndex; }
            }

            public void WriteToStream(
                IStreamWriter<RawValue> writer,
                ref int nextCacheIndex
                )
            {
                // Only the segment value is written; the axis comes from the group header and the
                // parent path from the enclosing levels.
                UniformId.Segment.Axis.WriteValueToStream(writer, UniformId.Segment.Value);
                _cacheIndex = nextCacheIndex++;
            }
        }

        /// <summary>
        /// Treats two segments as equal when IsEqualTo says so, and hashes a segment with its
        /// axis's hash of the value, so separate segment instances can share one dictionary entry.
        /// </summary>
        private class UniformIdSegmentEqualityComparer : IEqualityComparer<IUniformIdSegment>
        {
            public bool Equals(
                IUniformIdSegment x,
                IUniformIdSegment y
                )
            {
                return x.IsEqualTo(y);
            }

            public int GetHashCode(
                IUniformIdSegment segment
                )
            {
                return segment.Axis.GetValueHashCode(segment.Value);
            }
        }
    }
}
