/*
 * Byte choice of message format, with SiaDcs as the zero default.
 */
namespace Fenrevel.Panels.Configuration.PanelFlash
{
    public enum IPDialerTargetFormat : byte
    {
        SiaDcs  = 0x0,
        Cid18   = 0x1
    }
}
