/*
 * Seven zone behavior bits in one byte, with 0x80 unnamed; Silenceable plus Latching reads 0x05.
 */
using System;

namespace Fenrevel.Panels.Configuration.PanelFlash {
    [Flags]
    public enum ZoneFlags : byte {
        Silenceable               = 0x01,
        Local                     = 0x02,
        Latching                  = 0x04,
        ManualReleaseAbortAllowed = 0x08,
        HeatsAreRateOfRise        = 0x10,
        AlertsAreSilent           = 0x20,
        SoakTimerIn6SecUnits      = 0x40,
    }
}
