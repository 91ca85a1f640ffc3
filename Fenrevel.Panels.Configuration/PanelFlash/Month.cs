/*
 * Ushort flags with one bit per month, from January at 0x1 to December at 0x800; March plus June
 * is 0x24, and all twelve months are 0xFFF.
 */
using System;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
    [Flags]
    public enum Month : ushort
    {
        January   = 1,
        February  = 2,
        March     = 4,
        April     = 8,
        May       = 16,
        June      = 32,
        July      = 64,
        August    = 128,
        September = 256,
        October   = 512,
        November  = 1024,
        December  = 2048
    }
}
