/*
 * Byte flags for an IP dialer target; the tests bit is 0x8.
 */
using System;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
    [Flags]
    public enum IPDialerTargetFlags : byte
    {
        ReportByPanel  = 0x0,
        ReportByZone   = 0x1,
        ReportByPoint  = 0x2,
        ReportTests    = 0x8,

        /// <summary>
        /// Equals 0x3; flags &amp; ReportByMask gives the report-by choice, with zero meaning by
        /// panel.
        /// </summary>
        ReportByMask   = ReportByPanel | ReportByZone | ReportByPoint
    }
}
