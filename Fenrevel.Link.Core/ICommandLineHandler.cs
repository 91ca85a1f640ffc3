/*
 * Handler that is given the application's command-line arguments as a string array.
 */
namespace Fenrevel.Link.Core
{
    public interface ICommandLineHandler
    {
        void OnRunning(string[] commandLine);
    }
}
