/*
 * Int-backed code starting at 1, so the default value zero names no member.
 */
namespace Fenrevel.Panels.Configuration.PanelFlash
{
    public enum OemCode
    {
        Fenrevel = 0x1,
        Ipa    = 0x2,
        Janus  = 0x3
    }
}
