/*
 * Names only the supervision bit 0x00000001 of a 32-bit RS-232 word.
 */
using System;

namespace Fenrevel.Panels.Configuration.PanelFlash {
    [Flags]
    public enum SpgRs232Flags : uint {
        SpgRs232Supervision = 0x00000001,
    }
}
