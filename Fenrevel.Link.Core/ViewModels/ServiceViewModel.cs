/*
 * Exposes a service's running state and start/stop commands for binding. A ServiceManager built
 * from the service name and an elevated launcher does the work. A poll repeatedly refreshes
 * IsRunning, so Status follows changes made elsewhere.
 */
using System;
using System.Windows.Input;

using Fenrevel.Core.App;
using Fenrevel.Wpf;

namespace Fenrevel.Link.Core.ViewModels
{
    public sealed class ServiceViewModel : BindableBase, IDisposable
    {
        #region Fields

        private readonly IServiceManager _serviceManager;
        private readonly Poll _poll;

        private bool _isRunning;

        #endregion Fields

        #region Constructors

        public ServiceViewModel(string serviceName, ElevatedApplicationLauncher launcher, bool startService)
        {
            _serviceManager = new ServiceManager(serviceName, launcher);
            StartCommand = new DelegateCommand(Start);
            StopCommand = new DelegateCommand(Stop);

            // The optional start happens before the poll is created, so the first poll reads the
            // state after the start request.
            if (startService)
            {
                Start();
            }

            _poll = Poll.Create(() => { IsRunning = _serviceManager.IsRunning(); }, 250);
        }

        #endregion Constructors

        #region Properties

        public ICommand StartCommand { get; }

        public ICommand StopCommand { get; }

        public string Status => "Current State: " + (IsRunning ? "Running" : "Stopped");

        public bool IsRunning
        {
            get { return _isRunning; }
            set
            {
                SetProperty(ref _isRunning, value);
                // Status is derived from IsRunning, so a change notification for it is raised each
                // time IsRunning is set.
                RaisePropertyChanged(nameof(Status));
            }
        }

        #endregion Properties

        #region Methods

        public void Dispose()
        {
            // Only the poll is disposed; the service itself is not stopped.
            _poll?.Dispose();
        }

        private void Start()
        {
            _serviceManager?.Start();
        }

        private void Stop()
        {
            _serviceManager?.Stop();
        }

        #endregion Methods
    }
}
