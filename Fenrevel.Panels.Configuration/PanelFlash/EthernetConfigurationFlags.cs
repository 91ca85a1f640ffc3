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
        UserSpecifiedDnsServerAddress = 8,
        /// <summary>
        /// A name other parts of the program test for, on a bit no other member uses.
        /// </summary>
        useBootPLogic = 16
    }
}
