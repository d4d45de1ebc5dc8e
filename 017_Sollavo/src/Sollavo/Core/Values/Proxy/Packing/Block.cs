/*
 * Stores a sequence in a chain of fixed-size arrays drawn from a shared pool, so large lists are
 * built and walked without growing one array. BlockListBuilder.Build fills a chain from any
 * sequence and records the total on the head block. The head block can enumerate the chain itself
 * or hand out a BlockEnumerator. Release returns every block to the pool, after which the chain
 * must not be used, because the next Build can hand its blocks out again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Sollavo.Core.Values.Proxy.Packing
{
    public class Block<T> : IEnumerable<T>, IEnumerator<T>
    {
        internal Block<T> _next;
        internal T[] _data;
        internal int _count;
        internal readonly int _max;
        /// <summary>
        /// Holds the element total for the whole chain, and only the head block has it, set by
        /// Build. Add does not update it.
        /// </summary>
        internal int _totalCount;

        // Enumeration state
        internal int _enumIdx;
        internal Block<T> _enumBlock;

        public Block(int size)
        {
            _next = null;
            _data = new T[size];
            _max = size;
            // An index of _max + 1 marks the block as not being enumerated by itself.
            _enumIdx = _max + 1;
        }

        /// <summary>
        /// Returns false once this add fills the block, for example the 200th add at size 200. The
        /// caller must chain a new block before adding again.
        /// </summary>
        public bool Add(T value)
        {
            _data[_count++] = value;
            return _count < _max;
        }

        public int Count
        {
            get { return _totalCount; }
        }

        #region Enumeration

        public IEnumerator<T> GetEnumerator()
        {
            // Once self-enumeration starts, the index stays within -1.._max, and Dispose does not
            // restore the marker. So every later call, until ReleaseBlock, gets a separate
            // BlockEnumerator.
            if (_enumIdx <= _max) // Already being enumerated
                return new BlockEnumerator(this);
            _enumIdx = -1;
            _enumBlock = this;
            return this;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// When the current block is used up, moves to the next block at index 0. Enumeration ends
        /// at a null link or at an empty block, which is how an empty head or a trailing empty
        /// block stops it.
        /// </summary>
        bool IEnumerator.MoveNext()
        {
            _enumIdx++;
            if (_enumIdx >= _enumBlock._count)
            {
                _enumBlock = _enumBlock._next;
                _enumIdx = 0;
                return (_enumBlock != null) && (_enumBlock._count > 0);
            }
            return true;
        }

        void IEnumerator.Reset()
        {
            _enumIdx = -1;
            _enumBlock = this;
        }

        T IEnumerator<T>.Current
        {
            get { return _enumBlock._data[_enumIdx]; }
        }

        object IEnumerator.Current
        {
            get { return _enumBlock._data[_enumIdx]; }
        }

        #endregion

        #region Block Enumerator

        /// <summary>
        /// Walks the chain the same way but with its own position, for when the block is already
        /// enumerating itself.
        /// </summary>
        public class BlockEnumerator : IEnumerator<T>
        {
            private readonly Block<T> _block;
            private Block<T> _currentBlock;
            private int _blkIndex;


            public BlockEnumerator(Block<T> block)
            {
                _block = block;
                _currentBlock = block;
                _blkIndex = -1;
            }

            public void Dispose()
            {
            }

            public bool MoveNext()
            {
                _blkIndex++;
                if (_blkIndex >= _currentBlock._count)
                {
                    _currentBlock = _currentBlock._next;
                    _blkIndex = 0;
                    return (_currentBlock != null) && (_currentBlock._count > 0);
                }
                return true;
            }

            public void Reset()
            {
                _currentBlock = _block;
                _blkIndex = -1;
            }

            public T Current
            {
                get { return _currentBlock._data[_blkIndex]; }
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }
        }

        #endregion


    }

    public static class BlockListBuilder<T>
    {
        #region Static Members

        private const int BlockSize = 200;
        /// <summary>
        /// There is one cache per T, shared by every thread, which is why the cache takes a lock.
        /// </summary>
        private static readonly BlockCache _cache = new BlockCache(BlockSize);

        #region Block Cache

        public class BlockCache
        {
            private readonly int _blockSize;
            private Block<T> _head;
            private readonly object _lockObj = new object();

            public BlockCache(int blockSize)
            {
                _blockSize = blockSize;
            }

            /// <summary>
            /// Pops a pooled block under the lock and detaches its link so no old chain comes along
            /// with it. When the pool is empty, a new block is allocated outside the lock.
            /// </summary>
            public Block<T> Aquire()
            {
                lock (_lockObj)
                {
                    var top = _head;
                    if (top != null)
                    {
                        _head = top._next;
                        top._next = null;
                        return top;
                    }
                }
                return new Block<T>(_blockSize);
            }

            /// <summary>
            /// Clears both counts and the enumeration marker, then pushes the block onto the pool.
            /// </summary>
            public void ReleaseBlock(Block<T> block)
            {
                lock (_lockObj)
                {
                    block._count = 0;
                    block._totalCount = 0;
                    block._enumIdx = (block._max + 1);
                    block._next = _head;
                    _head = block;
                }
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// A collection of up to 200 items is copied into one block with a single CopyTo. Larger
        /// collections and other sequences are added item by item, chaining blocks as they fill, so
        /// 450 items give blocks of 200, 200 and 50.
        /// </summary>
        public static Block<T> Build(IEnumerable<T> source)
        {
            var topBlock = _cache.Aquire();
            var curBlock = topBlock;

            var iCollection = source as ICollection<T>;
            if (iCollection != null)
            {
                var count = iCollection.Count;
                if (count <= topBlock._max)
                {
                    // Fits in the topBlock, just copy it then.
                    curBlock._count = count;
                    curBlock._totalCount = count;
                    iCollection.CopyTo(curBlock._data, 0);
                    return curBlock;
                }

                foreach (var v in source)
                {
                    if (!curBlock.Add(v))
                    {
                        // Current block filled, get another one
                        var newBlock = _cache.Aquire();
                        curBlock._next = newBlock;
                        curBlock = newBlock;
                    }
                }
                topBlock._totalCount = count;
                return topBlock;
            }
            foreach (var v in source)
            {
                if (!curBlock.Add(v))
                {
                    // Current block filled, get another one
                    var newBlock = _cache.Aquire();
                    curBlock._next = newBlock;
                    // For plain sequences, the total is the sum of each filled block plus the last
                    // block. For example, 200 items give one full block, an empty trailing block
                    // and a total of 200.
                    topBlock._totalCount += curBlock._count;
                    curBlock = newBlock;
                }
            }
            topBlock._totalCount += curBlock._count;
            return topBlock;
        }

        /// <summary>
        /// Reads each link before its block is pushed onto the pool and the link is overwritten.
        /// </summary>
        public static void Release(Block<T> block)
        {
            while (block != null)
            {
                var next = block._next;
                _cache.ReleaseBlock(block);
                block = next;
            }
        }
    }
}
