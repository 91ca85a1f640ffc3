/*
 * Base view model for one node of the device tree. It knows its parent, holds child devices,
 * commands and error statuses, and tracks selection and expansion for binding. Renaming through
 * Name raises a change notification for DisplayName. Delete removes the device from its parent's
 * Devices, calling Prompt first only when DataType is Panel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Fenrevel.RennoVex.Wpf.Properties.ViewModels;
using Fenrevel.RennoVex.Wpf.ViewModels;
using Fenrevel.Wpf;

namespace Fenrevel.Link.Core
{
    public class DeviceViewModel : BindableBase, IPropertiesHost
    {
        private bool _isSelected;
        private bool _isExpanded;

        public DeviceViewModel(String name, DeviceViewModel parent)
        {
            Parent = parent;
            Name = new NameViewModel(name, () => RaisePropertyChanged(nameof(DisplayName)));
            DeleteCommand = new DelegateCommand(Delete);
        }
        
        public DeviceViewModel Parent { get; }
        /// <summary>
        /// These return null unless a subclass overrides them. Delete calls DataType.Equals, so
        /// DataType must be non-null before deleting.
        /// </summary>
        public virtual string Id { get; }
        public virtual string DataType { get; }
        public virtual string DisplayName { get; }
        public NameViewModel Name { get; }
        public ICollection<DeviceCommand> Commands { get; } = new List<DeviceCommand>();
        public ICommand DeleteCommand { get; }
        public ObservableCollection<IpcClientComms.DeviceStatus> Errors { get; } = new ObservableCollection<IpcClientComms.DeviceStatus>();
        public ObservableCollection<DeviceViewModel> Devices { get; } = new ObservableCollection<DeviceViewModel>();

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        public bool IsExpanded
        {
            get => _isExpanded;
            set => SetProperty(ref _isExpanded, value);
        }

        public virtual void Save() { }

        /// <summary>
        /// By default deletion goes ahead without asking; an override returning false cancels a
        /// panel delete.
        /// </summary>
        public virtual bool Prompt() => true;

        private void Delete()
        {
            var shouldErase = true;
            if (DataType.Equals("Panel", StringComparison.OrdinalIgnoreCase))
            {
                shouldErase = Prompt();
            }

            if (shouldErase)
            {
                // A device with no parent is left where it is.
                Parent?.Devices.Remove(this);
            }
        }
    }
}
