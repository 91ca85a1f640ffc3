/*
 * Single flow-control choice in one byte; Default shares zero with None.
 */
namespace Fenrevel.Panels.Configuration.PanelFlash {
    public enum SpgRs232FlowControl : byte {
        None      = 0x00,
        Hardware  = 0x01,
        Software  = 0x02,
        Default   = None,
    }
}
