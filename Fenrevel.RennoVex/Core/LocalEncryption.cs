/*
 * Encrypts and decrypts strings through one shared LocalMachine instance, passing the same second
 * argument to both calls.
 */
namespace Fenrevel.RennoVex.Core
{
    using Fenrevel.Native;

    public static class LocalEncryption
    {
        private static readonly LocalMachine _encryption = new LocalMachine();

        public static string Encrypt(string data)
        {
            return _encryption.Encrypt(data, string.Empty);
        }

        public static string Decrypt(string data)
        {
            return _encryption.Decrypt(data, string.Empty);
        }
    }
}
