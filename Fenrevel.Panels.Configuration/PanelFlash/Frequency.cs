/*
 * One-byte repeat interval: zero means disabled, and 1 to 4 run from daily to yearly.
 */
namespace Fenrevel.Panels.Configuration.PanelFlash
{
    public enum Frequency : byte
    {
        Disabled = 0,
        Daily    = 1,
        Weekly   = 2,
        Monthly  = 3,
        Yearly   = 4
    }
}
