/*
 * Represents a hierarchical object path as one normalized string of '/'-prefixed segments, such as
 * "/a/b/c", and that string alone drives equality, hashing and ToString. The segment list and the
 * chain of ancestor paths are derived from it on first use and cached. Factory methods build paths
 * from raw parts or from ObjectAddress addresses, and implicit conversions let strings and
 * ObjectUri be used interchangeably.
 */
namespace Fenrevel.RennoVex.ClientProtocol
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    public sealed class ObjectUri : IEquatable<ObjectUri>
    {
        private readonly string _uri;

        private string[] _addresses;

        private ICollection<string> _uris;

        /// <summary>
        /// Skips null or empty parts and trims separators only from each part's ends, so ("a/b/",
        /// "c") becomes "/a/b/c"; with no usable parts the path is the empty string.
        /// </summary>
        private ObjectUri(params string[] addressesOrUris)
        {
            var stringBuilder = new StringBuilder();

            if (addressesOrUris != null)
            {
                if (addressesOrUris.Any(r => !r.IsNullOrEmpty()))
                {
                    foreach (var value in addressesOrUris.Where(r => !r.IsNullOrEmpty()))
                    {
                        stringBuilder.Append(Separator).Append(value.Trim(Separator));
                    }
                }
            }

            _uri = stringBuilder.ToString();
        }

        public static char Separator { get; } = '/';

        public static string ExtraInformationRoute { get; } = "ExtraInformation";

        /// <summary>
        /// Takes the second-last ancestor path: "/a/b" for "/a/b/c", and null for a single-segment
        /// path.
        /// </summary>
        public string Parent => Uris.Reverse().Skip(1).FirstOrDefault();

        /// <summary>
        /// Splitting drops empty entries, so "/a/b/c" yields a, b and c, and an empty path yields
        /// none.
        /// </summary>
        public IReadOnlyCollection<string> Addresses => _addresses ?? (_addresses = _uri.Split(Separator.SingleToArray(), StringSplitOptions.RemoveEmptyEntries));

        /// <summary>
        /// Null for an empty path.
        /// </summary>
        public string Address => Addresses.LastOrDefault();

        public IEnumerable<string> Uris
        {
            get
            {
                if (_uris == null)
                {
                    _uris = new List<string>();

                    // Starting the search at index 1 skips the leading separator; an empty path
                    // starts at 0 and finds nothing. For "/a/b/c" the loop adds "/a" and "/a/b",
                    // and the full path is added after it.
                    var index = _uri.IndexOf(Separator, Math.Min(1, _uri.Length));

                    while (index > 0)
                    {
                        _uris.Add(_uri.Substring(0, index));

                        index = _uri.IndexOf(Separator, index + 1);
                    }

                    _uris.Add(_uri);
                }

                return _uris;
            }
        }

        /// <summary>
        /// Appending the separator keeps "/a" from matching "/ab" and from counting as its own
        /// ancestor; an empty path is never an ancestor.
        /// </summary>
        public bool IsAncestorOf(string uri)
        {
            return !_uri.IsNullOrEmpty() && uri.StartsWith(_uri + Separator, StringComparison.Ordinal);
        }

        public ObjectUri Append(params string[] addressesOrUris)
        {
            // Runs the normalization again over the current path plus the new parts.
            return new ObjectUri(_uri.ToEnumerableOrEmpty().Concat(addressesOrUris).ToArray());
        }

        /// <summary>
        /// Backslashes become separators, so "x\y.txt" adds the segments filesystem, x and y.txt.
        /// </summary>
        public ObjectUri AppendFilePath(string filePath)
        {
            return Append("filesystem", filePath.Replace('\\', '/'));
        }

        public static ObjectUri Create(params string[] addressesOrUris)
        {
            return new ObjectUri(addressesOrUris);
        }

        public static ObjectUri FromDisplayName(string displayName)
        {
            return Create(ObjectAddress.FromDisplayName(displayName));
        }

        public static ObjectUri FromServerNumber(int number)
        {
            return Create(ObjectAddress.FromServerNumber(number));
        }

        public static ObjectUri FromBacnetServerNumber(int number)
        {
            return Create(ObjectAddress.FromBacnetServerNumber(number));
        }

        public static ObjectUri FromAudioServerNumber(int number)
        {
            return Create(ObjectAddress.FromAudioServerNumber(number));
        }

        public static ObjectUri FromVideoServerNumber(int number)
        {
            return Create(ObjectAddress.FromVideoServerNumber(number));
        }

        public static ObjectUri FromGuardianServerNumber(int number)
        {
            return Create(ObjectAddress.FromGuardianServerNumber(number));
        }

        public static string SanitizeAddress(string address)
        {
            // Removes both slash kinds so the address stays one segment: "A/B\C" becomes "ABC".
            return address.Replace(Separator.ToString(CultureInfo.InvariantCulture), string.Empty).Replace("\\", string.Empty);
        }

        public static implicit operator string(ObjectUri objectUri)
        {
            return objectUri?.ToString();
        }

        public static implicit operator ObjectUri(string objectUri)
        {
            return Create(objectUri);
        }

        public override string ToString()
        {
            return _uri;
        }

        /// <summary>
        /// Compares the normalized strings with ==, which is ordinal and case-sensitive, so
        /// Create("a/") equals Create("/a").
        /// </summary>
        public bool Equals(ObjectUri other)
        {
            return other != null && _uri == other._uri;
        }

        public override bool Equals(object obj)
        {
            return (obj as ObjectUri)?.Equals(this) ?? false;
        }

        public override int GetHashCode()
        {
            return _uri.GetHashCode();
        }
    }
}
