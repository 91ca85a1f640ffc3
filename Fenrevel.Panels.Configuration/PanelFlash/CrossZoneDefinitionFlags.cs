/*
 * Byte flags where None, zero, leaves the InUse bit clear.
 */
using System;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
    [Flags]
    public enum CrossZoneDefinitionFlags : byte
    {
        None         = 0x0,
        InUse        = 0x1
    }
}
