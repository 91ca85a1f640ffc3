using System;
using System.Collections.Generic;
using System.Linq;

namespace Fenrevel
{
    /// <summary>
    /// Extension methods on sequences and values used throughout the Fenrevel libraries.
    /// </summary>
    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
                action(item);
        }

        public static bool In<T>(this T value, params T[] values) => values.Contains(value);

        /// <summary>
        /// A sequence holding just the value.
        /// </summary>
        public static IEnumerable<T> ToEnumerable<T>(this T value)
        {
            yield return value;
        }

        /// <summary>
        /// A sequence holding the value, or an empty sequence when the value is null.
        /// </summary>
        public static IEnumerable<T> ToEnumerableOrEmpty<T>(this T value)
            where T : class
            => value == null ? Enumerable.Empty<T>() : value.ToEnumerable();

        public static T[] SingleToArray<T>(this T value) => new[] { value };

        /// <summary>
        /// The value followed by all its descendants, depth first, each node before its children.
        /// </summary>
        public static IEnumerable<T> Flatten<T>(this T value, Func<T, IEnumerable<T>> children)
        {
            yield return value;
            foreach (var child in children(value))
            {
                foreach (var descendant in child.Flatten(children))
                    yield return descendant;
            }
        }

        public static void AddRange<T>(this ICollection<T> source, IEnumerable<T> items)
        {
            foreach (var item in items)
                source.Add(item);
        }

        /// <summary>
        /// The remaining items of the enumerator, read as they are enumerated.
        /// </summary>
        public static IEnumerable<T> Enumerate<T>(this IEnumerator<T> source)
        {
            while (source.MoveNext())
                yield return source.Current;
        }
    }
}
