/*
 * Exposes a single ForceShow call for the configuration window.
 */
namespace Fenrevel.Link.Core
{
    public interface IConfigurationWindow
    {
        void ForceShow();
    }
}
