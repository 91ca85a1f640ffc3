/*
 * One bit per day in a byte, Sunday lowest; Monday plus Friday is 0x22, and all seven days are
 * 0x7F.
 */
using System;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
    [Flags]
    public enum DayOfWeek : byte
    {
        Sunday    = 0x1,
        Monday    = 0x2,
        Tuesday   = 0x4,
        Wednesday = 0x8,
        Thursday  = 0x10,
        Friday    = 0x20,
        Saturday  = 0x40
    }
}
