/*
 * Names only bit 0x0001 of a 16-bit smoke-control flag word.
 */
using System;

namespace Fenrevel.Panels.Configuration.PanelFlash {
    [Flags]
    public enum SmokeControlFlags : ushort {
        OffNormalIsSupervisory  = 0x0001,
    }
}
