/*
 * A single-choice byte setting, not flags: zero disables, and 1 to 3 pick a level.
 */
namespace Fenrevel.Panels.Configuration.PanelFlash
{
    public enum IPDialerTargetEncryption : byte
    {
        Disabled    = 0x0,
        Enabled128  = 0x1,
        Enabled192  = 0x2,
        Enabled256  = 0x3
    }
}
