/*
 * Names only bit 0x00000001 of a 32-bit parallel function word.
 */
using System;

namespace Fenrevel.Panels.Configuration.PanelFlash {
    [Flags]
    public enum SpgParallelFunction : uint {
        SpgParallelEventPrintingEnabledFlag = 0x00000001,
    }
}
