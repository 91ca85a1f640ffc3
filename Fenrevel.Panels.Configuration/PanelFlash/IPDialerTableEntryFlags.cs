/*
 * Byte flags whose sole member, AccountInUseFlag, is bit 0x1.
 */
using System;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
    [Flags]
    public enum IPDialerTableEntryFlags : byte
    {
        AccountInUseFlag = 0x1
    }
}
