/*
 * Turns one license record from the server into read-only display values for the registration
 * list. It flags whether the record was last tied to this asset and whether it counts as a
 * subscription.
 */
using System.Globalization;
using Fenrevel.Licensing;
using Fenrevel.Licensing.Dto;
using Fenrevel.Wpf;

namespace Fenrevel.RennoVex.Wpf.Licensing.ViewModels
{
    public sealed class AvailableLicenseViewModel : BindableBase
    {
        public AvailableLicenseViewModel(AssetLicense model, string assetId)
        {
            Model = model.SkuName;
            // A fixed format and the invariant culture keep this id independent of the user's
            // locale; it is the id later passed to RegisterAsync.
            Id = model.LicenseId.ToString("D", CultureInfo.InvariantCulture);
            MaxVersion = model.MaxVersion;
            IsPreviousLicense = assetId == model.AssetId;
            IsSubscription = GetSubscriptionStatus(model);
        }


        public string Model { get; }

        public string Id { get; }

        public string MaxVersion { get; }

        public bool IsSubscription { get; }

        public bool IsPreviousLicense { get; }


        /// <summary>
        /// A SKU that enforces subscriptions always counts as one; otherwise the record's own
        /// subscriber flag decides.
        /// </summary>
        private static bool GetSubscriptionStatus(AssetLicense model)
        {
            if (SkuProperties.Get((Skus)model.SkuId).IsSubscriptionEnforced)
            {
                return true;
            }
            return model.Subscriber;
        }
    }
}
