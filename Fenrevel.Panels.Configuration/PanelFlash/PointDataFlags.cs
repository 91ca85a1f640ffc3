/*
 * Per-point option bits in one byte, with 0x20–0x80 unnamed; Supervisory plus ClassAEnabled reads
 * 0x11.
 */
namespace Fenrevel.Panels.Configuration.PanelFlash {
    [System.Flags]
    public enum PointDataFlags : byte {
        Supervisory         = 0x01,
        AlarmVerification   = 0x02,
        LowTempTrouble      = 0x04,
        SlcBlinkDisabled    = 0x08,
        ClassAEnabled       = 0x10,
    }
}
