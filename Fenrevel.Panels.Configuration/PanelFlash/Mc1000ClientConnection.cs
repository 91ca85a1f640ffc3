/*
 * Byte selecting the client connection: Client1 is zero and Client2 is one.
 */
namespace Fenrevel.Panels.Configuration.PanelFlash
{
    public enum Mc1000ClientConnection : byte
    {
        Client1 = 0x0,
        Client2 = 0x1
    }
}
