/*
 * Wraps a licensing Client for one product and caches a SoftwareLicense. Reading License builds
 * the cache when it is empty, and each replacement raises LicenseUpdated. A successful online
 * validation or offline code replaces the cache with a fresh license, while a successful
 * registration only clears it. Client calls for sign-in, query and registration run on pool
 * threads.
 */
using Fenrevel.Licensing;
using Fenrevel.Licensing.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Fenrevel.RennoVex.Core.Licensing
{
    public sealed class LicenseServer : ILicenseServer, IDisposable
    {
        private readonly Client _client;
        private SoftwareLicense _license;

        public LicenseServer(LicensedProducts licensedProduct)
        {
            LicensedProduct = licensedProduct;
            _client = new Client(LicensedProduct);
        }

        public event EventHandler<SoftwareLicense> LicenseUpdated;

        public LicensedProducts LicensedProduct { get; }

        public SoftwareLicense License
        {
            get
            {
                // Building the license here raises LicenseUpdated from inside the getter, after
                // the field is set, so a handler that reads License again gets the new instance
                // rather than building another.
                if (_license == null)
                {
                    _license = new SoftwareLicense(LicensedProduct);
                    LicenseUpdated?.Invoke(this, _license);
                }

                return _license;
            }

            private set
            {
                _license = value;
                LicenseUpdated?.Invoke(this, _license);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Dispose(bool disposing)
        {
            // Only the Client is released; with disposing false, nothing happens.
            if (disposing)
                _client?.Dispose();
        }

        public bool ValidateOffline(string validationCode)
        {
            // The code is applied to the current license, which is built first if the cache is
            // empty; on success a new SoftwareLicense replaces it through the setter, which raises
            // LicenseUpdated.
            if (License.ApplyLicenseString(validationCode))
            {
                License = new SoftwareLicense(LicensedProduct);
                return true;
            }

            return false;
        }

        public SoftwareLicense RequestLicense()
        {
            // On any result other than Success, the cached license is kept and returned unchanged.
            if (_client.Validate() == CommunicationResult.Success)
                License = new SoftwareLicense(LicensedProduct);

            return License;
        }

        public Task<CommunicationResult> SignInAsync(string username, string password) =>
            Task.Run(() => _client.Login(username, password));

        public Task<IReadOnlyCollection<AssetLicense>> RequestAvailableLicensesAsync() =>
            Task.Run(() => _client.QueryAvailable());

        public Task<CommunicationResult> RegisterAsync(string assetName, string licenseId, string customerName, string version) =>
            Task.Run(() =>
            {
                var success = _client.Bind(assetName, licenseId, customerName, version);
                if (success == CommunicationResult.Success)
                    _license = null;

                return success;
            });
    }
}
