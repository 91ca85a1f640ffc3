/*
 * Keeps one feature's licensed object count in step with a LicenseServer. It subscribes to
 * LicenseUpdated, takes a first count in the constructor, and raises CountChanged with the feature
 * only when the count changes. Dispose removes the subscription.
 */
using System;
using Fenrevel.Licensing;

namespace Fenrevel.RennoVex.Core.Licensing
{
    public sealed class TrackedConnectionCount<T> : ITrackedConnectionCount<T> where T : Enum
    {
        private readonly LicenseServer _licenseServer;
        private readonly T _feature;
        private int _count;

        public TrackedConnectionCount(LicenseServer licenseServer, T feature)
        {
            _licenseServer = licenseServer;
            _licenseServer.LicenseUpdated += OnLicenseUpdated;

            _feature = feature;

            // Reading License here can itself raise LicenseUpdated on the handler already
            // subscribed, so OnLicenseUpdated may run twice; the second run finds the same count
            // and raises nothing.
            OnLicenseUpdated(_licenseServer, _licenseServer.License);
        }

        public event EventHandler<T> CountChanged;

        public int? Count
        {
            get => _count;

            private set
            {
                // Since _count starts at 0, a first count of 0 raises no event, and a null value
                // never changes the count.
                if (value.HasValue && _count != value.Value)
                {
                    _count = value.Value;
                    CountChanged?.Invoke(this, _feature);
                }
            }
        }

        public void Dispose() => _licenseServer.LicenseUpdated -= OnLicenseUpdated;

        /// <summary>
        /// The license argument is ignored; the count is read from the server's current License and
        /// ObjectCount's result is cast to int.
        /// </summary>
        private void OnLicenseUpdated(object sender, SoftwareLicense license) =>
            Count = (int)_licenseServer.License.ObjectCount(_feature);
    }
}
