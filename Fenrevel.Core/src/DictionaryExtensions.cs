using System.Collections.Generic;

namespace Fenrevel
{
    /// <summary>
    /// Dictionary helpers that .NET Framework 4.8 lacks.
    /// </summary>
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Adds the entry unless the key is already present; an existing entry is kept.
        /// </summary>
        public static bool TryAdd<TKey, TValue>(this IDictionary<TKey, TValue> source, TKey key, TValue value)
        {
            if (source.ContainsKey(key))
                return false;

            source.Add(key, value);
            return true;
        }

        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> source, TKey key, TValue defaultValue = default)
            => source.TryGetValue(key, out var value) ? value : defaultValue;

        public static void AddOrReplace<TKey, TValue>(this IDictionary<TKey, TValue> source, TKey key, TValue value)
            => source[key] = value;

        /// <summary>
        /// Removes the entry and returns its value; an unknown key gives the default value.
        /// </summary>
        public static TValue Pop<TKey, TValue>(this IDictionary<TKey, TValue> source, TKey key)
        {
            if (!source.TryGetValue(key, out var value))
                return default;

            source.Remove(key);
            return value;
        }
    }
}
