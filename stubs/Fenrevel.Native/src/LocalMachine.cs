// Stand-in for the maker's native helper library (Fenrevel.Native): machine-bound encryption.
// ProtectedData does the work with the machine's key, so only this machine can decrypt.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Fenrevel.Native
{
    public sealed class LocalMachine
    {
        /// <summary>
        /// Returns the protected text as base 64; the entropy must be given again to decrypt.
        /// </summary>
        public string Encrypt(string data, string entropy) =>
            Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(data), Encoding.UTF8.GetBytes(entropy), DataProtectionScope.LocalMachine));

        public string Decrypt(string data, string entropy) =>
            Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(data), Encoding.UTF8.GetBytes(entropy), DataProtectionScope.LocalMachine));
    }
}
