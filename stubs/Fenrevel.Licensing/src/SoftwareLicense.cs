// Stand-in for the maker's licensing library (Fenrevel.Licensing): the licence held on this
// machine. This stand-in has no licence store, so every licence is empty: no licence, no
// feature, no count, and every offline validation code is rejected.
using System;

namespace Fenrevel.Licensing
{
    public interface ISoftwareLicense
    {
        bool IsValid { get; }
        string LicenseId { get; }
        string AssetName { get; }
        string CustomerName { get; }
        string SkuName { get; }
        string MaxVersion { get; }
        bool Subscriber { get; }
        bool IsSubscriptionEnforced { get; }
        bool IsSubscriptionExpired { get; }
        DateTime SubscriptionEndDate { get; }
        DateTime LastValidation { get; }
        bool IsValidationStale { get; }
    }

    public sealed class SoftwareLicense : ISoftwareLicense
    {
        /// <summary>
        /// Loads the licence stored for the product; there is none.
        /// </summary>
        public SoftwareLicense(LicensedProducts product)
        {
        }

        /// <summary>
        /// The id the licence server knows this machine by.
        /// </summary>
        public static string AssetId => Environment.MachineName;

        public bool HasLicense { get; }
        public bool IsValid { get; }
        public string LicenseId { get; }
        public string AssetName { get; }
        public string CustomerName { get; }
        public string SkuName { get; }
        public string MaxVersion { get; }
        public bool Subscriber { get; }
        public bool IsSubscriptionEnforced { get; }
        public bool IsSubscriptionExpired { get; }
        public DateTime SubscriptionEndDate { get; }
        public DateTime LastValidation { get; }
        public bool IsValidationStale { get; }

        public bool HasFeature(Enum feature) => false;

        public int ObjectCount(Enum feature) => 0;

        /// <summary>
        /// Offline validation codes are always rejected.
        /// </summary>
        public bool ApplyLicenseString(string validationCode) => false;
    }
}
