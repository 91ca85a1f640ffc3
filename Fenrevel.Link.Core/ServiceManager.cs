/*
 * Starting and stopping launch an elevated helper through the launcher. IsRunning queries the
 * Windows service controller directly.
 */
using System;
using System.ServiceProcess;

namespace Fenrevel.Link.Core
{
    public sealed class ServiceManager : IServiceManager
    {
        private readonly string _serviceName;
        private readonly ElevatedApplicationLauncher _launcher;

        public ServiceManager(String serviceName, ElevatedApplicationLauncher launcher)
        {
            _serviceName = serviceName;
            _launcher = launcher;
        }

        public bool Start() => _launcher.OpenElevated(true);

        public bool Stop() => _launcher.OpenElevated(false);

        /// <summary>
        /// Any exception while querying, such as a service with that name not existing, reports
        /// false, the same as a stopped service.
        /// </summary>
        public bool IsRunning()
        {
            try
            {
                using (var controller = new ServiceController(_serviceName))
                {
                    return controller.Status == ServiceControllerStatus.Running;
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
