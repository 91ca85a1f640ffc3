/*
 * Checks whether a service is running, and starts or stops it, each call returning a boolean.
 */
namespace Fenrevel.Link.Core
{
    public interface IServiceManager
    {
        bool IsRunning();

        bool Start();

        bool Stop();
    }
}
