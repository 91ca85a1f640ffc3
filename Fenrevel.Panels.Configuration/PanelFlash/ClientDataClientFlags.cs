/*
 * Combinable ushort client flags; InUse with DisplayOnHost gives 0x3.
 */
using System;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
    [Flags]
    public enum ClientDataClientFlags : ushort
    {
        InUse         = 0x1,
        DisplayOnHost = 0x2
    }
}
