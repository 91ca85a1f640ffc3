/*
 * Ten system option bits fill 0x0001–0x0200 of a 16-bit word, leaving the top six bits unnamed.
 * AutoDstAdjustment with AmPmTimeDisplay stored together reads 0x0021, and all ten together read
 * 0x03FF.
 */
using System;

namespace Fenrevel.Panels.Configuration.PanelFlash {
    [Flags]
    public enum SystemOptionFlags : ushort {
        AutoDstAdjustment             = 0x0001,
        StrobesActiveWhenSilenced     = 0x0002,
        EnablePwrLineClockSync        = 0x0004,
        UseDayNightSensitivity        = 0x0008,
        UseCustomIdleDisplay          = 0x0010,
        AmPmTimeDisplay               = 0x0020,
        FenrevelGraphics                = 0x0040,
        EnableCo2Pzt                  = 0x0080,
        LowTempIsSupervisory          = 0x0100,
        TwentyFourHourResoundDisabled = 0x0200,
    }
}
