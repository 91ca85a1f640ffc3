/*
 * Byte choice between Normal, which is zero, and Extended, which is one.
 */
namespace Fenrevel.Panels.Configuration.PanelFlash
{
    public enum NetworkConfiguration : byte
    {
        Normal = 0x0,
        Extended = 0x1
    }
}
