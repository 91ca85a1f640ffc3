/*
 * Byte flags whose only member, AccountInUseFlag, is the low bit.
 */
using System;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
    [Flags]
    public enum DialerTableEntryFlags : byte
    {
        AccountInUseFlag = 0x1
    }
}
