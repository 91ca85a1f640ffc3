/*
 * Holds fixed limits on device counts and addresses as compile-time constants; the highest allowed
 * address is typed byte, while every count limit is int.
 */
namespace Fenrevel.Panels.Configuration
{
    internal static class PanelConstants
    {
        public const int LargePanelPLinkDeviceMax = 128;

        public const int SmallPanelPLinkDeviceMax = 64;

        public const int RestrictedPanelPLinkDeviceMax = 32;

        public const int IndividualExternalPLinkDeviceMax = 31;

        public const byte HighestAllowedPLinkAddress = 31;

        public const int DialerLimit = 1;

        public const int Nce1000Limit = 31;

        public const int Ncf1000Limit = 31;
    }
}
