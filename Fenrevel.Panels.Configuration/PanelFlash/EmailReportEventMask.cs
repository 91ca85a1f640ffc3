/*
 * Byte mask for email reporting: the four low bits pick event kinds, the next two pick periodic
 * reports, and 0x40 allows remote access.
 */
using System;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
    [Flags]
    public enum EmailReportEventMask : byte
    {
        ReportAlarms              = 0x1,
        ReportTroubles            = 0x2,
        ReportSupervisory         = 0x4,
        ReportTest                = 0x8,
        PeriodicEventHistory      = 0x10,
        PeriodicDetectorStatus    = 0x20,
        AllowRemoteAccess         = 0x40,

        /// <summary>
        /// Combines the four event bits into 0x0F.
        /// </summary>
        Events                    = ReportAlarms |ReportTroubles |ReportSupervisory |ReportTest,
        /// <summary>
        /// Combines both periodic bits into 0x30.
        /// </summary>
        HistoryAndStatus          = PeriodicEventHistory | PeriodicDetectorStatus
    }
}
