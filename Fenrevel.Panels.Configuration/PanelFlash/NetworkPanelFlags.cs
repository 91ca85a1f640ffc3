/*
 * Ushort flags whose low bit marks a network panel in use.
 */
using System;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
    [Flags]
    public enum NetworkPanelFlags : ushort
    {
        NetworkPanelInUse = 0x1
    }
}
