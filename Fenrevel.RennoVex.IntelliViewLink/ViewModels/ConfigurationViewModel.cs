/*
 * Backs the configuration window. It tracks unsaved changes from configuration-changed messages,
 * enables saving only while changes exist, and asks the messaging service to save before
 * optionally raising Hide.
 */
using System;
using System.Windows.Input;
using Fenrevel.Link.Core;
using Fenrevel.Link.Core.ViewModels;
using Fenrevel.Wpf;

namespace Fenrevel.RennoVex.IntelliViewLink.ViewModels
{
    sealed class ConfigurationViewModel : BindableBase
    {
        readonly IAppMessaging _messaging;
        bool _hasChanges;

        public ConfigurationViewModel(IAppMessaging messaging, ServiceViewModel service, string title)
        {
            _messaging = messaging;
            LinkService = service;
            Title = title + " Configuration";
            // The callback sets HasChanges through the application dispatcher, so bound controls
            // and the save command update on the UI thread.
            _messaging.OnConfigurationChanged(x => System.Windows.Application.Current.Dispatcher.Invoke(() => HasChanges = x));
            SaveCommand = new DelegateCommand<bool>(Save, _ => HasChanges);
            // Hiding always goes through Save, which sends a save request only when there are
            // changes.
            HideCommand = new DelegateCommand(() => Save(true));
        }

        public event EventHandler? Hide;

        public string Title { get; }
        public ICommand HideCommand { get; }
        public DelegateCommand<bool> SaveCommand { get; }
        public ServiceViewModel LinkService { get; }

        public bool HasChanges
        {
            get => _hasChanges;
            set
            {
                SetProperty(ref _hasChanges, value);
                // Makes SaveCommand re-check its HasChanges predicate.
                SaveCommand.RaiseCanExecuteChanged();
            }
        }

        void Save(bool hide)
        {
            if (HasChanges) _messaging.SaveRequested();
            if (hide) Hide?.Invoke(this, EventArgs.Empty);
        }
    }
}
