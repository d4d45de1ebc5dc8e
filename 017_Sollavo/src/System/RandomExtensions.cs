namespace System
{
    using System.Collections.Generic;
    using System.Linq;

    using System.Text;
    /// <summary>
    /// Extension helpers that draw random values, strings and choices from a caller-supplied
    /// Random.
    /// </summary>
    public static class RandomExtensions
    {
        /// <summary>
        /// Shares a static seed generator, so that calls to Random instances
        /// instantiated in the same tick do not all produce the same sequence. 
        /// <para>
        /// This will return values in the positive range of 0 to int.MaxValue.
        /// The only value one shouldn't serialize to is int.MinValue 
        /// which is (ironically) int serialization's null default.
        /// </para>
        /// </summary>
        private static readonly Random RandomSeedGenerator = new Random();
        /// <summary>
        /// Each read takes the next value from one shared generator, so seeds handed out in quick
        /// succession differ.
        /// </summary>
        public static Int32 RandomSeed
        {
            get
            {
                lock (RandomSeedGenerator) // Random is not thread-safe, so calls to Next() from multiple threads are synchronized.
                {
                    return RandomSeedGenerator.Next();
                }
            }
        }

        /// <summary>
        /// Yields the integers from start to start + count - 1 that are not in exclude. Exclude
        /// must be in ascending order for the skip to land on the right value. Example: exclude {3,
        /// 5}, start 1, count 6 yields 1, 2, 4, 6.
        /// </summary>
        public static IEnumerable<int> AllInRangeExcept(IEnumerable<int> exclude, int start, int count)
        {
            int afterEnd = start + count;
            foreach (int ex in exclude)
            {
                // Emits the values below the current exclusion, stopping early if the range ends
                // first.
                while (start < ex && start < afterEnd)
                {
                    yield return start;
                    start += 1;
                }
                // Steps past the excluded value itself.
                start += 1;
            }
            // Emits whatever remains after the last exclusion.
            while (start < afterEnd)
            {
                yield return start;
                start += 1;
            }
        }

        /// <summary>
        /// Random.Shuffle() extension method to provide an inline, shuffled, 
        /// enumeration of the given integer range.
        /// </summary>
        public static IEnumerable<Int32> ShuffledIntegerRange(this Random rnd, Int32 rangeStart, Int32 rangeEnd, Int32 count)
        {
            // Both bounds are inclusive, so 1..10 gives a size of 10.
            Int32 rangeSize = rangeEnd - rangeStart + 1;

            //  for our use case, when we're only asking for one out of 500,000,
            //  don't be shuffling a full half million every time, 
            //  just give me a random number in the range, and don't waste a bunch
            //  of cpu cycles doing it.
            if (count == 1)
            {
                return new[] { rnd.Next(rangeStart, rangeEnd + 1/*exclusive*/) };
            }

            // Picks a strategy from the range size and the share of it requested. Every path
            // returns count distinct values from the inclusive range.
            if (rangeSize > 1000)
            {
                // Once a fifth or more of a large range is wanted, a full shuffle is used instead
                // of repeated draws.
                if (count >= rangeSize / 5)
                {
                    return ShuffledIntegerRange(rnd, rangeStart, rangeEnd).Take(count);
                }
                else
                {
                    // For small counts a linear scan of earlier picks is enough; larger counts use
                    // a hash set for duplicate checks.
                    if (count <= 40)
                    {
                        return ShuffledIntegerRangeMethod1(rnd, rangeStart, rangeEnd, count);
                    }
                    else
                    {
                        return ShuffledIntegerRangeMethod2(rnd, rangeStart, rangeEnd, count);
                    }
                }
            }
            else if (rangeSize > 100)
            {
                if (count > 40)
                {
                    return ShuffledIntegerRange(rnd, rangeStart, rangeEnd).Take(count);
                }
                else
                {
                    return ShuffledIntegerRangeMethod1(rnd, rangeStart, rangeEnd, count);
                }
            }
            else
            {
                // For ranges of 100 or fewer, a full shuffle is used once more than half the range
                // is wanted.
                if (count > rangeSize/2)
                {
                    return ShuffledIntegerRange(rnd, rangeStart, rangeEnd).Take(count);
                }
                else
                {
                    return ShuffledIntegerRangeMethod1(rnd, rangeStart, rangeEnd, count);
                }
            }
        }

        /// <summary>
        /// This algorithm is fast when `count` is small relative to (`rangeEnd` - `rangeStart`). 
        /// E.g. asking for a few random integers between 0 and 10,000
        /// and retrying if any of the numbers are repeated.
        /// </summary>
        private static IEnumerable<int> ShuffledIntegerRangeMethod1(this Random rnd, int start, int end, int count)
        {
            // Draws until count distinct values are collected, checking each candidate against all
            // earlier picks. The cost grows with count squared.
            int[] res = new int[count];
            int found = 0;
            while (found < count)
            {
                int newNumber = rnd.Next(start, end + 1);
                bool repeated = false;
                for (int i = 0; i < found; ++i)
                {
                    if (res[i] == newNumber)
                    {
                        repeated = true;
                        break;
                    }
                }
                if (!repeated)
                {
                    // this is a new random number that's unique for us so far.
                    res[found] = newNumber;
                    found += 1;
                }
            }
            return res;
        }

        /// <summary>
        /// This algorithm is faster when `count` is similar to (`rangeEnd` - `rangeStart`).
        /// E.g. asking for 5,000 random integers between 0 and 10,000.
        /// </summary>
        private static IEnumerable<int> ShuffledIntegerRangeMethod2(this Random rnd, int start, int end, int count)
        {
            HashSet<int> tried = new HashSet<int>();
            int[] outNumbers = new int[count];
            // The array is filled from the end, so count doubles as the next free slot.
            while (count > 0)
            {
                int newNumber = rnd.Next(start, end + 1);
                // Add returns false for a value already drawn, so repeats are dropped without a
                // second lookup.
                if (tried.Add(newNumber))
                {
                    --count;
                    outNumbers[count] = newNumber;
                }
            }
            return outNumbers;
        }

    /// <summary>
        /// Random.Shuffle() extension method to provide an inline, shuffled, 
        /// enumeration of the given integer range.
        /// </summary>
        public static IEnumerable<Int32> ShuffledIntegerRange(this Random rnd, Int32 rangeStart, Int32 rangeEnd)
        {
            Int32 rangeSize = rangeEnd - rangeStart + 1;

            // Builds every value of the inclusive range, so memory grows with the range size.
            Int32[] intArray = new Int32[rangeSize];
            for (Int32 i = 0; i < rangeSize; ++i)
            {
                intArray[i] = rangeStart + i;
            }

            Int32 n = intArray.Length;
            // Fisher-Yates shuffle: each slot n swaps with a random slot in 0..n, so every
            // ordering is equally likely.
            while (n > 1)
            {    // Do the Knuth/C# thangum-jig bit
                --n;
                Int32 k = rnd.Next(n + 1);
                intArray.SwapValues(k, n);
            }

            return intArray;
        }

        /// <summary>
        /// given a random generator, draw a larger double from a lower + upper, inclusive.
        /// </summary>
        public static double NextDouble(this Random rnd, double minValue, double maxValue)
        {
            // Scales the unit draw into the range. NextDouble is below 1, so maxValue itself is
            // not normally returned. Example: 2..4 with a draw of 0.5 gives 3.
            var rangeValue = maxValue - minValue;
            return minValue + (rnd.NextDouble() * rangeValue);
        }

        /// <summary>
        /// Random.Next never returns negatives and does not reach int.MaxValue, so the value is
        /// assembled from two draws instead.
        /// </summary>
        public static int NextInt32(this Random rng)
        {
            // Four random bits placed in the top nibble, including the sign bit, make negative
            // results possible.
            int firstBits = rng.Next(0, 1 << 4) << 28;
            // The upper bound is exclusive, giving exactly the low 28 bits.
            int lastBits = rng.Next(0, 1 << 28);
            return firstBits | lastBits;
        }

        public static decimal NextDecimal(this Random rng)
        {
            // Decimal scale must be between 0 and 28. Next(29) stays within that.
            byte scale = (byte)rng.Next(29);
            bool sign = rng.Next(2) == 1;
            // Three full 32-bit parts give a 96-bit mantissa that may be any value.
            return new decimal(rng.NextInt32(),
                               rng.NextInt32(),
                               rng.NextInt32(),
                               sign,
                               scale);
        }
        /// <summary>
        /// generate a boolean value randomly
        /// </summary>
        /// <returns></returns>
        public static bool NextBoolean(this Random rnd)
        {
            return rnd.Choice(new[] { true, false });
        }

        public static string NextAlphaString(this Random rnd, int minLength, int maxLength)
        {
            // generate a random array containing characters.
            int size = rnd.Next(minLength, maxLength + 1 /*exclusive*/);
            var sb = new StringBuilder(size);
            for (int i = 0; i < size; ++i)
            {
                // Lowercase ASCII letters a to z only.
                sb.Append((Char)('a' + rnd.Next(0, 26)));
            }
            return sb.ToString();
        }

        public static string NextIntegralString(this Random rnd, int minDigits, int maxDigits)
        {
            // generate a random array containing characters.
            int size = rnd.Next(minDigits, maxDigits + 1 /*exclusive*/);
            var sb = new StringBuilder(size);
            for (int i = 0; i < size; ++i)
            {
                // The result may have leading zeros, so it is digits rather than a canonical
                // number.
                sb.Append((Char)('0' + rnd.Next(0, 10)));
            }
            return sb.ToString();
        }

        public static IEnumerable<string> RandomNames(this Random rnd, string prefix, int count, int namespaceSize)
        {
            // Names are distinct because the numbers are drawn without repetition, so count must
            // not exceed namespaceSize.
            return rnd.ShuffledIntegerRange(1, namespaceSize, count).Select(i => prefix + i);
        }

        /// <summary>
        /// Generate an infinite sequence of random strings.
        /// </summary>
        public static IEnumerable<string> RandomStrings(this Random rnd, int minLength, int maxLength, bool includeNumeric)
        {
            // Never ends, so callers must limit it, for example with Take.
            while (true)
            {
                // When numeric strings are allowed, each string is numeric or alphabetic with
                // equal chance.
                bool isNumeric = includeNumeric && (rnd.NextDouble() > 0.5);
                if (isNumeric)
                {
                    yield return rnd.NextIntegralString(minLength, maxLength);
                }
                else
                {
                    yield return rnd.NextAlphaString(minLength, maxLength);
                }
            }
        }

        /// <summary>
        /// generate a random sentence made of random words,
        /// this sentence can be empty ("").
        /// </summary>
        public static string NextSentence(this Random rnd,
                                          int minWords, int maxWords,
                                          int minWordLength, int maxWordLength, bool includeNumeric)
        {
            // A word count of zero is possible when minWords is 0, which yields the empty
            // sentence.
            int numWords = rnd.Next(minWords, maxWords + 1 /*exclusive*/);
            return rnd.RandomStrings(minWordLength, maxWordLength, includeNumeric)
                      .Take(numWords).JoinWithDelimiter("", " ", "", true);
        }

        /// <summary>
        /// Orders null before any non-null value, and treats two nulls as equal.
        /// </summary>
        public static int CompareToAndHandleNull<T> (this IComparable<T> left, T right) where T: class
        {
            if (left == null)
            {
                if (right == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (right != null)
                {
                    return left.CompareTo(right);
                }
                else
                {
                    return 1;
                }
            }
        }

        /// <summary>
        /// returns a random choice from a set of possible choices
        /// </summary>
        public static T Choice<T>(this Random rnd, IEnumerable<T> options)
        {
            // Materialized so the sequence is read once and can be indexed. An empty sequence
            // throws when indexed, because Next(0, 0) returns 0.
            var os = options.ToList();
            var n = os.Count;
            var i = rnd.Next(0, n);
            return os[i];
        }

        /// <summary>
        /// Returns a (possibly empty, possibly full) list of randomly-chosen items from the original list.
        /// </summary>
        public static IEnumerable<T> RandomSubset<T>(this Random rnd, IEnumerable<T> items)
        {
            // Each item is kept with an independent 50% chance. ToList fixes the choice, so
            // enumerating the result again does not redraw.
            return items.Where(item => rnd.NextBoolean()).ToList();
        }

        /// <summary>
        /// given a collection of options and weights associated with those options, return a
        /// random option based on those options (ints)
        /// </summary>
        public static T WeightedChoice<T>(this Random rnd, IEnumerable<Tuple<int, T>> options)
        {
            // Options are enumerated twice, once to total the weights and once to select, so the
            // sequence must give the same items both times.
            int weight = options.Aggregate(0 /*seed*/,
                                           (a, o) => a + o.Item1);

            // A draw in 0..total-1 falls inside exactly one weight's span. Example: weights 2 and
            // 3 map draws 0-1 to the first option and 2-4 to the second.
            int rand = rnd.Next(0, weight);
            foreach (var o in options)
            {
                rand -= o.Item1;
                if (rand < 0)
                {
                    return o.Item2;
                }
            }
            // Reached only when the total is zero or the weights do not add up to cover the draw.
            throw new ArgumentOutOfRangeException("options", "Invalid arguments to WeightedChoice");
        }

        /// <summary>
        /// given a collection of options and weights associated with those options, return a
        /// random option based on those options (doubles)
        /// </summary>
        public static T WeightedChoice<T>(this Random rnd, IEnumerable<Tuple<double, T>> options)
        {
            // As with the integer overload, options are enumerated more than once.
            var weight = options.Aggregate(0d /*seed*/,
                                           (a, o) => a + o.Item1);

            var rand = rnd.NextDouble(0, weight);
            foreach (var o in options)
            {
                rand -= o.Item1;
                if (rand < 0)
                {
                    return o.Item2;
                }
            }

            // if, due to some floating point error, we end up NOT returning a option,
            // give back the last option in the list.
            return options.Last().Item2;
        }

        /// <summary>
        /// given a collection of options and weights associated with those options, return a
        /// random option based on those options
        /// </summary>
        public static int WeightedChoice(this Random rnd, IEnumerable<int> weights)
        {
            int weight = weights.Aggregate(0 /*seed*/,
                                           (a, o) => a + o);

            int rand = rnd.Next(0, weight);
            // Returns the zero-based position of the chosen weight, not its value.
            foreach (var o in weights.WithIndex<int>(0))
            {
                rand -= o.Value;
                if (rand < 0)
                {
                    return o.Key;
                }
            }
            throw new ArgumentOutOfRangeException("weights", "Invalid arguments to WeightedChoice");
        }

        public static bool WeightedChoice(this Random rnd, int trueWeight, int falseWeight)
        {
            // True with probability trueWeight / (trueWeight + falseWeight).
            return rnd.Next(0, trueWeight + falseWeight) < trueWeight;
        }

        public static int WeightedChoice(this Random rnd, int choice0Weight, int choice1Weight, int choice2Weight)
        {
            // Returns 0, 1 or 2 in proportion to the three weights, using the same cumulative
            // spans as the list overloads.
            var t = rnd.Next(0, choice0Weight + choice1Weight + choice2Weight);
            if (t < choice0Weight)
            {
                return 0;
            }
            if (t < choice0Weight + choice1Weight)
            {
                return 1;
            }
            return 2;
        }

    }
}
