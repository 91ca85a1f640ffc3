/*
 * Ushort flags, one bit per input pair; 0x5 sets class A on pairs one-two and five-six.
 */
using System;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
    [Flags]
    public enum Idc6ConvExpanderCardHeaderFlags : ushort
    {
        InputOneInputTwoClassAEnabled     = 0x1,
        InputThreeInputFourClassAEnabled  = 0x2,
        InputFiveInputSixClassAEnabled    = 0x4
    }
}
