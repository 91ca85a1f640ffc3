/*
 * Parallel supervision bits in a 32-bit word; both set reads 0x00000003.
 */
using System;

namespace Fenrevel.Panels.Configuration.PanelFlash {
    [Flags]
    public enum SpgParallelSupervisionFlags : uint {
        OutOfPaperSupervision   = 0x00000001,
        OfflineSupervision      = 0x00000002,
    }
}
