/*
 * Two reminder-email attachment bits; both set reads 0x0003.
 */
using System;

namespace Fenrevel.Panels.Configuration.PanelFlash {
    [Flags]
    public enum ReminderEmailFlags : ushort {
        AttachHistory   = 0x0001,
        AttachStatus    = 0x0002,
    }
}
