using System.Collections.Generic;

namespace Fenrevel.Core.App
{
    /// <summary>
    /// Several values packed into one string, joined by '|'. Creating one from a single packed
    /// string and reading its values unpacks it again.
    /// </summary>
    public sealed class MultiValueString
    {
        private const char Separator = '|';

        private readonly string _value;

        private MultiValueString(string value) => _value = value;

        public static MultiValueString Create(params string[] values) => new MultiValueString(string.Join(Separator.ToString(), values));

        public IEnumerable<string> GetValues() => _value.Split(Separator);

        public static explicit operator string(MultiValueString value) => value._value;
    }
}
