/*
 * Stop-bit count stored as the number itself; Defualt is a second name for 1.
 */
namespace Fenrevel.Panels.Configuration.PanelFlash {
    public enum SpgRs232StopBits : byte {
        One      = 0x01,
        Two      = 0x02,
        Defualt  = One,
    }
}
