/*
 * Names only the SNTP bit 0x0001 of a 16-bit system flag word.
 */
using System;

namespace Fenrevel.Panels.Configuration.PanelFlash {
    [Flags]
    public enum SystemFlags : ushort {
        EnableSntp = 0x0001,
    }
}
