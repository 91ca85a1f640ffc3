/*
 * A uint flag set whose only bit, 0x1, is FiberClassA.
 */
using System;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
    [Flags]
    public enum Fib1000Flags : uint
    {
        FiberClassA = 0x1
    }
}
