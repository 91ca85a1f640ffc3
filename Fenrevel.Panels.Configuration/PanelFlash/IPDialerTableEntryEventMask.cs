/*
 * Byte mask of the event kinds to report; all three together make 0x07.
 */
using System;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
    [Flags]
    public enum IPDialerTableEntryEventMask : byte
    {
        ReportAlarms        = 0x1,
        ReportTroubles      = 0x2,
        ReportSupervisories = 0x4
    }
}
