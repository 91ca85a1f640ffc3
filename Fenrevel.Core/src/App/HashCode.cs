namespace Fenrevel.Core.App
{
    /// <summary>
    /// A hash code built up value by value: <c>HashCode.Start.Hash(a).Hash(b)</c>. The order of
    /// the values matters, and a null value hashes as 0.
    /// </summary>
    public readonly struct HashCode
    {
        private readonly int _value;

        private HashCode(int value) => _value = value;

        public static HashCode Start { get; } = new HashCode(17);

        public HashCode Hash<T>(T value) => new HashCode(unchecked(_value * 31 + (value?.GetHashCode() ?? 0)));

        public override int GetHashCode() => _value;
    }
}
