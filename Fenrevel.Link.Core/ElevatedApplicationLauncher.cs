/*
 * Runs the executable as administrator with a switch naming the application plus a start or stop
 * switch. For example, name "svc" with isServiceStart true gives "-svc -start". Returns what
 * RunAsAdmin reports.
 */
using Fenrevel.Core.Files;

namespace Fenrevel.Link.Core
{
    public sealed class ElevatedApplicationLauncher
    {
        private readonly string _applicationName;
        private readonly IExecutableFile _application;

        public ElevatedApplicationLauncher(IExecutableFile application, string applicationName)
        {
            _application = application;
            _applicationName = applicationName;
        }

        public bool OpenElevated(bool isServiceStart) => _application.RunAsAdmin($"-{_applicationName} {(isServiceStart ? "-start" : "-stop")}");
    }
}
