/*
 * Single output pattern choice in one byte, with Constant at zero.
 */
namespace Fenrevel.Panels.Configuration.PanelFlash {
    public enum ZoneOutputPattern : byte {
        Constant   = 0,
        Ansi       = 1,
        MarchCode  = 2,
        DoubleTime = 3,
        AnsiTemp4  = 4,
    }
}
