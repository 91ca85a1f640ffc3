/*
 * Ushort flags using bits 0x80 to 0x200; all three set give 0x380.
 */
using System;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
    [Flags]
    public enum IPDialerTargetDeliveryFlags : ushort
    {
        IncludeTimeStamp   = 0x80,
        IncludeMacAddress  = 0x100,
        MultiPanelAccount  = 0x200
    }
}
