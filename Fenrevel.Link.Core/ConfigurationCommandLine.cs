/*
 * Ignores the arguments and uses OnIdle on the current WPF application to force the configuration
 * window to show.
 */
using System.Windows;

namespace Fenrevel.Link.Core
{
    public sealed class ConfigurationCommandLine : ICommandLineHandler
    {
        private readonly IConfigurationWindow _window;

        public ConfigurationCommandLine(IConfigurationWindow window) => _window = window;

        public void OnRunning(string[] commandLine)
        {
            Application.Current.OnIdle(() => _window.ForceShow());
        }
    }
}
