namespace Sollavo.Core
{
    /// <summary>
    /// How many lookups a cache served, and how many of them found their item already there.
    /// </summary>
    public class CacheHitData
    {
        public int LookupCount { get; internal set; }

        public int HitCount { get; internal set; }

        /// <summary>
        /// The hits in percent of the lookups; 0 before any lookup.
        /// </summary>
        public int HitRate
        {
            get { return LookupCount == 0 ? 0 : HitCount * 100 / LookupCount; }
        }
    }
}
