/*
 * Tests the helpers in Sollavo.Core.Collections: key-based item providers with and without a
 * caching layer, a file provider keyed by relative path, a lazily filled list, a sublist view, a
 * stream reader and a null-tolerant sequence comparison. Provider builds a DictionaryItemProvider
 * over a given dictionary. Its items take their key from Name, are created from a key, and are
 * renamed by setting Name, so a key change shows on the item itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sollavo.Core.Collections;
using Xunit;

namespace Sollavo.Tests
{
    public class CollectionTests
    {
        private class Named
        {
            public Named(string name) { Name = name; }
            public string Name { get; set; }
        }

        private static DictionaryItemProvider<string, Named> Provider(IDictionary<string, Named> container)
        {
            return new DictionaryItemProvider<string, Named>(container, n => n.Name, k => new Named(k), (n, k) => n.Name = k);
        }

        /// <summary>
        /// Hands out at most two bytes a read, as a decoding or buffering stream may.
        /// </summary>
        private class ShortReadStream : MemoryStream
        {
            public ShortReadStream(byte[] bytes) : base(bytes) { }
            /// <summary>
            /// Caps each read at two bytes, so reading all five test bytes takes three reads before
            /// the end of the stream.
            /// </summary>
            public override int Read(byte[] buffer, int offset, int count) => base.Read(buffer, offset, Math.Min(count, 2));
        }

        [Fact]
        public void ChangeKeyOntoATakenKeyKeepsTheItem()
        {
            var provider = Provider(new Dictionary<string, Named>());
            var a = provider.GetOrCreateItem("a", out _);
            provider.GetOrCreateItem("b", out _);
            // "b" is already taken, so the change throws and leaves the item, its name and the
            // count as they were.
            Assert.Throws<ArgumentException>(() => provider.ChangeKey("a", "b"));
            Assert.Same(a, provider.GetItem("a"));
            Assert.Equal("a", a.Name);
            Assert.Equal(2, provider.Count);

            // A rename in case only, on keys compared without case, is no clash.
            var sheets = Provider(new Dictionary<string, Named>(StringComparer.OrdinalIgnoreCase));
            var sheet = sheets.GetOrCreateItem("sheet1", out _);
            // The dictionary compares keys without case, so "Sheet1" is the same key as "sheet1";
            // the rename goes through and updates Name.
            Assert.True(sheets.ChangeKey("sheet1", "Sheet1"));
            Assert.Equal("Sheet1", sheet.Name);
            Assert.Same(sheet, sheets.GetItem("Sheet1"));
        }

        [Fact]
        public void GetOrCreateItemAfterAMissCreatesTheItem()
        {
            var provider = new CachingItemProvider<string, Named>(Provider(new Dictionary<string, Named>()));
            // The miss must not be kept by the cache, or the item created next would not be found.
            Assert.Null(provider.GetItem("x"));
            var item = provider.GetOrCreateItem("x", out var created);
            Assert.True(created);
            Assert.Equal("x", item.Name);
            Assert.Same(item, provider.GetItem("x"));
        }

        [Fact]
        public void ChangeKeyOntoAMissedKeyFindsTheMovedItem()
        {
            var a = new Named("a");
            var provider = new CachingItemProvider<string, Named>(Provider(new Dictionary<string, Named> { { "a", a } }));
            // The cache records a miss on "b" before the key change; afterwards "b" must find the
            // moved item.
            Assert.Null(provider.GetItem("b"));
            Assert.True(provider.ChangeKey("a", "b"));
            Assert.Same(a, provider.GetItem("b"));
        }

        [Fact]
        public void FileKeysFindTheirFilesInSubfolders()
        {
            var root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));
            try
            {
                Directory.CreateDirectory(Path.Combine(root.FullName, "sub"));
                File.WriteAllText(Path.Combine(root.FullName, "top.txt"), "top");
                File.WriteAllText(Path.Combine(root.FullName, "sub", "inner.txt"), "inner");
                var provider = new FileInfoProvider(root, "*.txt", SearchOption.AllDirectories);
                var keyed = provider.SortedItemsWithKey.ToList();
                // Keys are paths relative to the root, in sorted order, so "sub..." comes before
                // "top.txt".
                Assert.Equal(new[] { "sub" + Path.DirectorySeparatorChar + "inner.txt", "top.txt" }, keyed.Select(kv => kv.Key));
                foreach (var kv in keyed)
                    Assert.Equal(kv.Value.FullName, provider.GetItem(kv.Key).FullName);
            }
            finally
            {
                root.Delete(true);
            }
        }

        [Fact]
        public void TwoEnumerationsOfALazyListInTurnEachSeeEveryItem()
        {
            // The list is built over a single enumerator of 1 to 4 with a count of 4. The two
            // enumerators below advance in turn, so items pulled for one must stay available to
            // the other.
            var list = new LazyList<int>(Enumerable.Range(1, 4).GetEnumerator(), 4);
            var first = list.GetEnumerator();
            var second = list.GetEnumerator();
            var seenFirst = new List<int>();
            var seenSecond = new List<int>();
            bool more1 = true, more2 = true;
            while (more1 || more2)
            {
                if (more1 && (more1 = first.MoveNext())) seenFirst.Add(first.Current);
                if (more2 && (more2 = second.MoveNext())) seenSecond.Add(second.Current);
            }
            Assert.Equal(new[] { 1, 2, 3, 4 }, seenFirst);
            Assert.Equal(new[] { 1, 2, 3, 4 }, seenSecond);
        }

        [Fact]
        public void IndexOfInASubListPassesNullItems()
        {
            // The view covers "a", null and "b", and indexes are relative to the view. "x" lies
            // before the view, so it is not found.
            var view = new List<string> { "x", "a", null, "b" }.SubList(1, 3);
            Assert.Equal(2, view.IndexOf("b"));
            Assert.Equal(1, view.IndexOf(null));
            Assert.Equal(-1, view.IndexOf("x"));
        }

        [Fact]
        public void GetBytesReadsAStreamThatHandsOutFewerBytesARead()
        {
            var bytes = new byte[] { 1, 2, 3, 4, 5 };
            // GetBytes has to keep reading until the stream is exhausted rather than stop after
            // the first short read.
            Assert.Equal(bytes, new ShortReadStream(bytes).GetBytes());
        }

        [Fact]
        public void NullableSequenceEqualComparesTheItemsAfterANull()
        {
            Func<string, string, bool> same = (x, y) => x == y;
            // Both sequences start with null, and comparison must continue past it to find that
            // "a" and "b" differ.
            Assert.False(new[] { null, "a" }.NullableSequenceEqual(new[] { null, "b" }, same));
            Assert.True(new[] { null, "a" }.NullableSequenceEqual(new[] { null, "a" }, same));
        }
    }
}
