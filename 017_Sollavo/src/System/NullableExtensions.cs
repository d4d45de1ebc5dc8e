namespace System {
    public static class NullableExtensions {
        /// <summary>
        /// Return the value of the nullable type or default.
        /// </summary>
        public static T ValueOrDefault<T>(this Nullable<T> that) where T : struct {
            // Same result as GetValueOrDefault: null gives default(T), for example 0 for int.
            if (that.HasValue)
                return that.Value;
            return default(T);
        }
    }
}
