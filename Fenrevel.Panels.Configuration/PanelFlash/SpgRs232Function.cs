/*
 * Four RS-232 function bits in a 32-bit word; event printing as XML reads 0x00000009.
 */
using System;

namespace Fenrevel.Panels.Configuration.PanelFlash {
    [Flags]
    public enum SpgRs232Function : uint {
        EventPrintingEnabled = 0x00000001,
        ExaxEnabled          = 0x00000002,
        AesSubscriberEnabled = 0x00000004,
        EventsPrintedAsXml   = 0x00000008,
    }
}
