/*
 * Int-backed flags whose only bit, 0x1, is Enabled.
 */
using System;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
    [Flags]
    public enum NetworkAnnunciatorFlags : int
    {
        Enabled = 0x1
    }
}
