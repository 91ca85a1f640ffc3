/*
 * Enumerates two application command identifiers: viewing the license and registering.
 */
namespace Fenrevel.Link.Core
{
    public enum AppCommandId
    {
        ViewLicense,
        Register
    }
}
