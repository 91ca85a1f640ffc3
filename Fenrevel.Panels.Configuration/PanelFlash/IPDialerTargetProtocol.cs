/*
 * Byte protocol choice; 0xFF, the all-ones byte, marks an unknown protocol.
 */
namespace Fenrevel.Panels.Configuration.PanelFlash
{
    public enum IPDialerTargetProtocol : byte
    {
        SiaDc09          = 0x0,
        SiaDc10          = 0x1,
        UnknownIPProtocol = 0xff
    }
}
