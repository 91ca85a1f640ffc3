/*
 * Flattens a panel configuration into settable connection details plus lists of P-Link devices and
 * zones. The constructor reads each value from configuration structures and falls back to a
 * default when the configuration or a structure is absent. Explicit user code and IP arguments
 * override the values derived from the allowed users and the Ethernet options. Reserved devices
 * and unused zones are dropped, and each remaining zone keeps its index in the full zone array as
 * its number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenrevel.Panels.Configuration;
using Fenrevel.Panels.Configuration.PanelFlash;


namespace Fenrevel.RennoVex.Panels
{
    public sealed class PanelConfigurationWrapper
    {
        private readonly PanelConfiguration _configuration;

        /// <summary>
        /// Leaves every property at its default, including null device and zone collections.
        /// </summary>
        public PanelConfigurationWrapper()
        {
        }

        public PanelConfigurationWrapper(PanelConfiguration configuration, string userCode = null, string ipAddress = null)
        {
            _configuration = configuration;
            Name = _configuration?.GetStruct<SystemOptions>()?.PanelName;
            ApplicationName = _configuration?.GetStruct<SoftwareAndVersion>()?.ApplicationName;
            // Port 32000 is used when the Ethernet structure is missing.
            PortNumber = _configuration?.GetStruct<EthernetId>()?.PcConnectionPort ?? 32000;
            SerialNumber = _configuration?.GetStruct<EthernetId>()?.Options?.NetBiosName ?? string.Empty;
            // Only a null argument triggers the lookup; an empty string is kept as given.
            UserCode = userCode ?? GetUserCode();
            IPAddress = ipAddress ?? GetIPAddress();
            PLinkDevices = _configuration?
                .Structures
                .OfType<IFlashDeviceRecord>()
                .Where(s => s.DeviceHeader.DeviceType != PLinkDeviceType.DevReserved)
                .Select(d => new PLinkDevice(d))
                .ToList() ?? Enumerable.Empty<PLinkDevice>();

            // A missing Zone structure or a null configuration becomes an empty array, so the
            // filter and Array.IndexOf below still work.
            var zones = _configuration?
                .GetStruct<Zone>()?
                .ZoneData ?? Enumerable.Empty<ZoneData>().ToArray();
            // Numbering starts at zero and counts unused zones, so the styles used, unused, used
            // give zones 0 and 2.
            Zones = zones
                .Where(z => z.ZoneStyle != ZoneStyle.Unused)
                .Select(z => new ZoneDevice(z, Array.IndexOf(zones, z)))
                .ToList();
}

        public string IPAddress { get; set; }

        public string ApplicationName { get; }

        public string SerialNumber { get; set; }

        public string UserCode { get; set; }

        public string Name { get; set; }

        public int PortNumber { get; set; }

        public IEnumerable<PLinkDevice> PLinkDevices { get; }

        public IEnumerable<ZoneDevice> Zones { get; }

        /// <summary>
        /// Prefers a user allowed for the remote application, then one allowed on the panel bus,
        /// else an empty string, as with no configuration.
        /// </summary>
        private string GetUserCode()
        {
            // A non-null configuration is expected to have a non-null AllowedUsers, because only
            // the configuration itself is null-checked.
            var user = _configuration?.AllowedUsers.FirstOrDefault(u => u.AccessFlags.HasFlag(UserProfileAccessFlags.ALLOWED_FOR_REMOTE2_APPLICATION));

            if (user != null)
            {
                return user.UserCode;
            }

            return _configuration?.AllowedUsers.FirstOrDefault(u => u.AccessFlags.HasFlag(UserProfileAccessFlags.ALLOWED_FOR_PANELBUS))?.UserCode ?? string.Empty;
        }


        private string GetIPAddress()
        {
            var options = _configuration?.GetStruct<EthernetId>()?.Options;

            if (options == null)
            {
                return string.Empty;
            }

            // When DHCP or BootP is flagged, the alternate address is returned; otherwise the
            // local address is returned.
            if (options.Flags.HasFlag(EthernetConfigurationFlags.DhcpEnabled) || options.Flags.HasFlag(EthernetConfigurationFlags.useBootPLogic))
            {
                return new System.Net.IPAddress(options.AlternateIPAddress).ToString();
            }

            if (!options.Flags.HasFlag(EthernetConfigurationFlags.DhcpEnabled))
            {
                return new System.Net.IPAddress(options.LocalIpAddress).ToString();
            }

            return string.Empty;
        }
    }
}
