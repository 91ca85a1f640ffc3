/*
 * Single parity choice in one byte; Default shares zero with None.
 */
namespace Fenrevel.Panels.Configuration.PanelFlash {
    public enum SpgRs232Parity : byte {
        None     = 0,
        Odd      = 1,
        Even     = 2,
        Default  = None,
    }
}
