/*
 * Four independent phone-line bits in one byte; LineEnabled with LineMonitorEnabled reads 6.
 */
using System;

namespace Fenrevel.Panels.Configuration.PanelFlash {
    [Flags]
    public enum PhoneLineFlags : byte {
        AnsMachBypassEnabled        = 1,
        LineMonitorEnabled          = 2,
        LineEnabled                 = 4,
        DialToneDetectionDisabled   = 8,
    }
}
