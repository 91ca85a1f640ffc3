/*
 * Backs the taskbar icon. It carries the title and both icon paths, offers close and
 * configure-link commands, and updates HasError from device-error messages, giving a binding the
 * state needed to choose between the two icon paths.
 */
using System;
using System.Windows;
using System.Windows.Input;

using Fenrevel.Wpf;

namespace Fenrevel.Link.Core.ViewModels
{
    public sealed class TaskbarIconViewModel : BindableBase
    {
        private bool _hasError;

        public TaskbarIconViewModel(IAppMessaging messaging, Action configureLink, string title, string iconPath, string errorIconPath)
        {
            Title = title;
            IconPath = iconPath;
            ErrorIconPath = errorIconPath;

            // Close shuts down the whole WPF application, not only the icon.
            CloseCommand = new DelegateCommand(Application.Current.Shutdown);
            ConfigureLinkCommand = new DelegateCommand(configureLink);

            // Each device-error notification overwrites HasError with the flag it reports.
            messaging.OnDeviceErrorUpdated(hasError =>
            {
                HasError = hasError;
            });
        }

        public string Title { get; }

        public string IconPath { get; }

        public string ErrorIconPath { get; }

        public ICommand CloseCommand { get; }

        public ICommand ConfigureLinkCommand { get; }

        public bool HasError
        {
            get { return _hasError; }
            set { SetProperty(ref _hasError, value); }
        }
    }
}
