/*
 * Byte flags for a dialer target; ReportByPanel is zero, so it holds whenever neither the zone nor
 * the point bit is set, as in 0x0C.
 */
using System;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
    [Flags]
    public enum DialerTargetFlags : byte
    {
        ReportByPanel     = 0x0,
        ReportByZone      = 0x1,
        ReportByPoint     = 0x2,
        SiaFormat         = 0x4,
        ReportTests       = 0x8,
        SiaLimitedFormat  = 0x10
    }
}
