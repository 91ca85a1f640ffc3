/*
 * Drives the sign-in and registration dialog. The user signs in, picks one of the licenses the
 * server offers, and registers this machine under an asset name and customer. Signing in loads the
 * available licenses, preselecting the one last tied to this asset, before marking the user as
 * signed in. Registration is enabled once at least one license is listed. Success sets HasChanged
 * and raises Exit, while failures only set Error. IsLoading is raised around each server call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using Fenrevel.Licensing;
using Fenrevel.Licensing.Dto;
using Fenrevel.Localization;
using Fenrevel.RennoVex.Core.Licensing;
using Fenrevel.Wpf;

namespace Fenrevel.RennoVex.Wpf.Licensing.ViewModels
{
    public sealed class RegistrationViewModel : BindableBase
    {
        private readonly ILicenseServer _server;
        public ObservableCollection<AvailableLicenseViewModel> Licenses { get; } = new ObservableCollection<AvailableLicenseViewModel>();

        private bool _isSignedIn;
        private bool _isLoading;
        private string _username;
        private string _password;
        private string _assetName;
        private string _customer;
        private string _error;
        private AvailableLicenseViewModel _selectedLicense;


        public RegistrationViewModel(ILicenseServer server, ISoftwareLicense existingLicense)
        {
            _server = server;
            _customer = existingLicense.CustomerName;
            // The machine name is the starting asset name when the existing license has none.
            _assetName = existingLicense.AssetName.GetDefaultIfEmpty(Environment.MachineName);
            IsRegistered = existingLicense.IsValid;
            // Any change to the license list re-evaluates whether registration may run; the null
            // check covers events raised before RegisterCommand is assigned below.
            Licenses.CollectionChanged += (sender, e) => RegisterCommand?.RaiseCanExecuteChanged();
            Title = GetTitle(server.LicensedProduct);
            SignInCommand = new AsyncDelegateCommand(SignInAsync);
            RegisterCommand = new AsyncDelegateCommand(RegisterAsync, () => Licenses.Count > 0);
        }

        /// <summary>
        /// Raised only after a successful registration.
        /// </summary>
        public event EventHandler Exit;

        public ICommand SignInCommand { get; }

        public AsyncDelegateCommand RegisterCommand { get; }

        public bool IsRegistered { get; }

        public string Title { get; }

        /// <summary>
        /// Read by Registration after the window closes to decide whether to request a fresh
        /// license.
        /// </summary>
        public bool HasChanged { get; private set; }

        public bool IsSignedIn
        {
            get => _isSignedIn;
            set => SetProperty(ref _isSignedIn, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }

        public string Username
        {
            get => _username;
            set => SetProperty(ref _username, value);
        }

        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }

        public string AssetName
        {
            get => _assetName;
            set => SetProperty(ref _assetName, value);
        }

        public string Customer
        {
            get => _customer;
            set => SetProperty(ref _customer, value);
        }

        public string Error
        {
            get => _error;
            set => SetProperty(ref _error, value);
        }

        public AvailableLicenseViewModel SelectedLicense
        {
            get => _selectedLicense;
            set => SetProperty(ref _selectedLicense, value);
        }

        private static string GetTitle(LicensedProducts licensedProduct) =>
            LicensedProductProperties.Get(licensedProduct)?.Name ?? "Registration";

        private async Task SignInAsync()
        {
            // Blank or whitespace-only credentials are rejected locally, without contacting the
            // server.
            if (Username.IsNullOrWhiteSpace() || Password.IsNullOrWhiteSpace())
            {
                Error = Resources.A_username_and_password_are_required;
                return;
            }
            IsLoading = true;
            // A result not listed below leaves Error unchanged but still clears IsLoading.
            switch (await _server.SignInAsync(Username, Password))
            {
                case CommunicationResult.Success:
                    Error = null;
                    // Licenses are loaded before IsSignedIn turns true, so the list is already
                    // filled at that point.
                    await LoadAvailableLicensesAsync();
                    IsSignedIn = true;
                    break;

                case CommunicationResult.CommunicationFailed:
                    Error = Resources.Unable_to_connect_to_placeholder0.FormatCurrentCulture("FenrevelLink");
                    break;

                case CommunicationResult.ValidationFailed:
                    Error = Resources.Username_or_password_is_incorrect;
                    break;
            }
            IsLoading = false;
        }

        private async Task RegisterAsync()
        {
            // All three are required; whitespace-only text counts as missing.
            if (string.IsNullOrWhiteSpace(AssetName) || string.IsNullOrWhiteSpace(Customer) || SelectedLicense == null)
            {
                Error = Resources.Enter_all_required_fields_and_select_a_license_to_register;
                return;
            }
            // The assembly's version is sent with the request, and a ValidationFailed answer is
            // shown as the license not supporting this version.
            string version = GetType().Assembly.GetName().Version.ToString();
            IsLoading = true;
            var result = await _server.RegisterAsync(AssetName, SelectedLicense.Id, Customer, version);
            // Loading is cleared before the result is handled, so Exit handlers already see
            // IsLoading as false.
            IsLoading = false;
            switch (result)
            {
                case CommunicationResult.Success:
                    HasChanged = true;
                    Exit?.Invoke(this, EventArgs.Empty);
                    break;

                case CommunicationResult.CommunicationFailed:
                    Error = Resources.Unable_to_connect_to_placeholder0.FormatCurrentCulture("FenrevelLink");
                    break;

                case CommunicationResult.ValidationFailed:
                    Error = Resources.Selected_license_does_not_support_this_version_of_the_product;
                    break;
            }
        }

        /// <summary>
        /// Clears and refills the list, placing licenses previously tied to this asset first and
        /// then sorting by model name. For example, licenses B (previous), A and C list as B, A, C,
        /// and B is preselected. If none was previous, SelectedLicense becomes null.
        /// </summary>
        private async Task LoadAvailableLicensesAsync()
        {
            var licenses = await _server.RequestAvailableLicensesAsync();
            Licenses.Clear();
            Licenses.AddRange(licenses
                .Select(l => new AvailableLicenseViewModel(l, SoftwareLicense.AssetId))
                .OrderByDescending(l => l.IsPreviousLicense)
                .ThenBy(l => l.Model)
            );
            SelectedLicense = Licenses.FirstOrDefault(l => l.IsPreviousLicense);
        }
    }
}
