/*
 * Low bits choose which event kinds are reported, and 0x80 is IsActive; alarms plus troubles on an
 * active entry make 0x83.
 */
using System;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
    [Flags]
    public enum DialerTableEventMask : byte
    {
        ReportAlarms         = 0x1,
        ReportTroubles       = 0x2,
        ReportSupervisories  = 0x4,
        IsActive             = 0x80
    }
}
