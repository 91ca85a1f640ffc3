/*
 * Single port speed and duplex choice, where a zeroed byte reads as Auto.
 */
namespace Fenrevel.Panels.Configuration.PanelFlash {
    public enum PortSpeed : byte {
        Auto             = 0,
        T100FullDuplex   = 1,
        T100HalfDuplex   = 2,
        T10FullDuplex    = 3,
        T10HalfDuplex    = 4,
    }
}
