namespace Sollavo.Core.Values
{
    /// <summary>
    /// FNV-1a hashing, begun from a string; callers mix further values in with the FNV prime.
    /// </summary>
    public static class Hashing
    {
        public const uint OffsetBasis = 2166136261u;
        public const uint Prime = 16777619u;

        public static uint BeginHashWithString(string text)
        {
            uint hash = OffsetBasis;
            if (text != null)
            {
                foreach (char c in text)
                    hash = (hash ^ c) * Prime;
            }
            return hash;
        }
    }
}
