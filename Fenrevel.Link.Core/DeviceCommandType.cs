/*
 * Distinguishes kinds of device command; ImportPanelsCommand passes Import to its base.
 */
namespace Fenrevel.Link.Core
{
    public enum DeviceCommandType
    {
        Import,
        Diagnostics
    }
}
