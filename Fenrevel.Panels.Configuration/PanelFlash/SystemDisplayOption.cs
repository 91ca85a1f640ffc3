/*
 * Single system-display mode choice in one byte, with event counters at zero.
 */
namespace Fenrevel.Panels.Configuration.PanelFlash {
    public enum SystemDisplayOption : byte {
        DisplayEventCounters    = 0,
        DisplayInitialEvent     = 1,
        DisplayNewestEvent      = 2,
        DisplayUsCanadaMode     = 3,
    }
}
