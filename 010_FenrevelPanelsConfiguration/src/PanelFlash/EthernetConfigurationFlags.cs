using System;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
    /// <summary>
    /// Ethernet options, one bit each, in a 16-bit field.
    /// </summary>
    [Flags]
    public enum EthernetConfigurationFlags : ushort
    {
        DhcpEnabled = 1,
        AutomaticPrivateIPAddress = 2,
        UserConfiguredAlternateIPAddress = 4,
        UserSpecifiedDnsServerAddress = 8
    }
}
