/*
 * Byte topology choice numbered 0 to 2: ClassN, ClassB and ClassA.
 */
namespace Fenrevel.Panels.Configuration.PanelFlash
{
    public enum NetworkTopology : byte
    {
        ClassN = 0x0,
        ClassB = 0x1,
        ClassA = 0x2
    }
}
