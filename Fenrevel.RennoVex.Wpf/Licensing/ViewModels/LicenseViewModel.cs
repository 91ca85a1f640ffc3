/*
 * Presents the current software license to the view, reading every displayed value from one cached
 * license object. That object is replaced wholesale on refresh or after a successful offline
 * validation. A five-minute dispatcher timer re-announces only the last-validation date so its
 * text can be re-read. The unload command stops that timer. Empty text fields fall back to a
 * localized not-available string.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using System.Windows.Threading;
using Fenrevel.Localization;
using Fenrevel.RennoVex.Core.Licensing;
using Fenrevel.RennoVex.Wpf.Controls;
using Fenrevel.Licensing;
using Fenrevel.Wpf;

namespace Fenrevel.RennoVex.Wpf.Licensing.ViewModels
{
    public sealed class LicenseViewModel : BindableBase
    {
        private readonly ILicenseServer _server;
        private ISoftwareLicense _license;

        public LicenseViewModel(ILicenseServer server)
        {
            _server = server;
            // Refresh asks the server for a new license and shows whatever it returns.
            RefreshCommand = new DelegateCommand(() => UpdateLicense(server.RequestLicense()));
            // The first state uses the server's current license without a request; the getters
            // read _license without null checks, so it must be set here.
            UpdateLicense(server.License);
            var timer = new DispatcherTimer(TimeSpan.FromMinutes(5),
                DispatcherPriority.Normal,
                (sender, args) => RaisePropertyChanged(nameof(LastValidationDate)),
                Dispatcher.CurrentDispatcher);
            // This command is the only place that stops the timer.
            UnloadCommand = new DelegateCommand(timer.Stop);
            timer.Start();
            UseValidationCodeCommand = new DelegateCommand(UseValidationCode);
        }

        public ICommand RefreshCommand { get; }

        public ICommand UnloadCommand { get; }

        public ICommand UseValidationCodeCommand { get; }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Runtime warning.")]
        public static string AssetId => SoftwareLicense.AssetId;

        /// <summary>
        /// Shown only when the SKU does not enforce a subscription and the license holder is not a
        /// subscriber.
        /// </summary>
        public bool MaxVersionVisible => !_license.IsSubscriptionEnforced && !_license.Subscriber;

        public string MaxVersion => _license.MaxVersion;

        public string LicenseId => _license.LicenseId.GetDefaultIfEmpty(Resources.Not_available);

        public string AssetName => _license.AssetName.GetDefaultIfEmpty(Resources.Not_available);

        public string Customer => _license.CustomerName.GetDefaultIfEmpty(Resources.Not_available);

        /// <summary>
        /// Non-null only while validation is stale, so the view can show a validation prompt.
        /// </summary>
        public string Error
        {
            get
            {
                if (_license.IsValidationStale)
                {
                    return Resources.The_license_needs_to_be_validated;
                }
                return null;
            }
        }

        /// <summary>
        /// Converted to local time, then formatted as the current culture's short date.
        /// </summary>
        public string LastValidationDate => _license.LastValidation.ToLocalTime().ToShortDateString();

        public string Model => _license.SkuName.GetDefaultIfEmpty(Resources.Not_available);

        /// <summary>
        /// There are three outcomes. An enforced subscription shows expired or expires with the end
        /// date. Any other subscriber shows yes. Everyone else shows expired with the end date.
        /// </summary>
        public string SubscriptionString
        {
            get
            {
                if (_license.IsSubscriptionEnforced)
                {
                    if (_license.IsSubscriptionExpired)
                    {
                        return string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.Expired_0, _license.SubscriptionEndDate);
                    }
                    return string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.Expires_0, _license.SubscriptionEndDate);
                }
                if (_license.Subscriber)
                {
                    return Resources.Yes;
                }
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.Expired_0, _license.SubscriptionEndDate);
            }
        }


        /// <summary>
        /// Opens a text input dialog; its callback returns null when the code validates and a
        /// localized error message otherwise.
        /// </summary>
        private void UseValidationCode() => TextInput.ShowDialog(
                Resources.Enter_a_code_to_validate_the_license,
                Resources.Placeholder0_Licensing.FormatCurrentCulture("RennoVex"),
                Resources.Offline_Validation_Code,
                128,
                code =>
                {
                    if (Validate(code))
                    {
                        return null;
                    }
                    return Resources.Unrecognized_validation_code_Please_contact_your_dealer;
                });

        /// <summary>
        /// Only a successful offline validation replaces the cached license, taking the server's
        /// updated copy.
        /// </summary>
        private bool Validate(string code)
        {
            bool valid = _server.ValidateOffline(code);
            if (valid)
            {
                UpdateLicense(_server.License);
            }
            return valid;
        }

        private void UpdateLicense(ISoftwareLicense license)
        {
            _license = license;
            // A null property name tells bindings that every property may have changed.
            RaisePropertyChanged(null);
        }
    }
}
