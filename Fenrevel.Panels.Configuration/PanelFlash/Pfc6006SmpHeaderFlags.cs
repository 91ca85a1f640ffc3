/*
 * Names one bit, 0x0080, of a 16-bit header flag word.
 */
namespace Fenrevel.Panels.Configuration.PanelFlash {
    [System.Flags]
    public enum Pfc6006SmpHeaderFlags : ushort {
        AuxiliaryPowerResetEnabled  = 0x0080,
    }
}
