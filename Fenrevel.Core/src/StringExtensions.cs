using System;
using System.Globalization;

namespace Fenrevel
{
    /// <summary>
    /// String and formatting helpers.
    /// </summary>
    public static class StringExtensions
    {
        public static bool IsNullOrEmpty(this string value) => string.IsNullOrEmpty(value);

        public static bool IsNullOrWhiteSpace(this string value) => string.IsNullOrWhiteSpace(value);

        /// <summary>
        /// The value, or the given default when the value is null or empty.
        /// </summary>
        public static string GetDefaultIfEmpty(this string value, string defaultValue)
            => string.IsNullOrEmpty(value) ? defaultValue : value;

        public static string ToStringInvariant(this IFormattable value) => value.ToString(null, CultureInfo.InvariantCulture);

        /// <summary>
        /// The integer the text holds, read with the invariant culture; null when it holds none.
        /// </summary>
        public static int? ToInt(this string value)
            => int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var result) ? result : (int?)null;

        public static string FormatCurrentCulture(this string format, params object[] args)
            => string.Format(CultureInfo.CurrentCulture, format, args);

        public static string AppendIf(this string value, string suffix, bool condition) => condition ? value + suffix : value;

        public static string AppendIf(this string value, string suffix, Func<bool> condition) => value.AppendIf(suffix, condition());

        public static string PrependIf(this string value, string prefix, bool condition) => condition ? prefix + value : value;

        public static string PrependIf(this string value, string prefix, Func<bool> condition) => value.PrependIf(prefix, condition());

        /// <summary>
        /// The text without its first <paramref name="length"/> characters.
        /// </summary>
        public static string TrimLength(this string value, int length) => value.Substring(length);
    }
}
