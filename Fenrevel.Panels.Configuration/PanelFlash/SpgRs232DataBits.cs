/*
 * Data-bit count stored as the number itself; Default shares the value 8.
 */
namespace Fenrevel.Panels.Configuration.PanelFlash {
    public enum SpgRs232DataBits : byte {
        SevenBits  = 7,
        EightBits  = 8,
        Default    = EightBits,
    }
}
