/*
 * Class A bits for PLink and three NAC pairs in a 16-bit word; all four set reads 0x0F.
 */
using System;

namespace Fenrevel.Panels.Configuration.PanelFlash {
    [Flags]
    public enum Psn1000HeaderFlags : ushort {
        PLinkClassAEnabled            = 0x01,
        NacOneNacTwoClassAEnabled     = 0x02,
        NacThreeNacFourClassAEnabled  = 0x04,
        NacFiveNacSizClassAEnabled    = 0x08,
    }
}
