/*
 * License server contract: it holds the current SoftwareLicense and product and raises
 * LicenseUpdated when the license changes. It offers sign-in, a query for available licenses,
 * registration, an online license request and offline validation. Dispose appears both with and
 * without a flag, matching LicenseServer.
 */
using Fenrevel.Licensing;
using Fenrevel.Licensing.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Fenrevel.RennoVex.Core.Licensing
{
    public interface ILicenseServer
    {
        SoftwareLicense License { get; }
        LicensedProducts LicensedProduct { get; }
        event EventHandler<SoftwareLicense> LicenseUpdated;
        void Dispose();
        void Dispose(bool disposing);
        Task<CommunicationResult> RegisterAsync(string assetName, string licenseId, string customerName, string version);
        Task<IReadOnlyCollection<AssetLicense>> RequestAvailableLicensesAsync();
        SoftwareLicense RequestLicense();
        Task<CommunicationResult> SignInAsync(string username, string password);
        bool ValidateOffline(string validationCode);
    }
}
