/*
 * Combinable ushort flags; setting both Slc and PLink gives 0x3.
 */
using System;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
    [Flags]
    public enum ClassACardTargetDevice : ushort
    {
        Slc           = 0x1,
        PLink         = 0x2
    }
}
