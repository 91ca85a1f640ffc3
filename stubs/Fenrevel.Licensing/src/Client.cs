// Stand-in for the maker's licensing library (Fenrevel.Licensing): the client of the licence
// server. This server always refuses: validation, sign-in and binding fail, and no licence is
// ever offered.
using System;
using System.Collections.Generic;
using Fenrevel.Licensing.Dto;

namespace Fenrevel.Licensing
{
    public enum CommunicationResult
    {
        Success,
        CommunicationFailed,
        ValidationFailed
    }

    public sealed class Client : IDisposable
    {
        public Client(LicensedProducts product)
        {
        }

        public CommunicationResult Validate() => CommunicationResult.ValidationFailed;

        public CommunicationResult Login(string username, string password) => CommunicationResult.ValidationFailed;

        public IReadOnlyCollection<AssetLicense> QueryAvailable() => Array.Empty<AssetLicense>();

        public CommunicationResult Bind(string assetName, string licenseId, string customerName, string version) => CommunicationResult.ValidationFailed;

        public void Dispose()
        {
        }
    }
}
