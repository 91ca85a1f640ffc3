/*
 * Ushort flags; PrimaryReportingTechnology is zero, so it names the state with IPDialerEnabled
 * clear.
 */
using System;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
    [Flags]
    public enum Fcb1000HeaderFlags : ushort
    {
        PrimaryReportingTechnology = 0x0,
        IPDialerEnabled            = 0x1
    }
}
