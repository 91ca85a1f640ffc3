/*
 * Ushort flags whose low bit marks a network building in use.
 */
using System;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
    [Flags]
    public enum NetworkBuildingFlags : ushort
    {
        NetworkBuildingInUse = 0x1
    }
}
