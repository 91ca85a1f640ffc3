/*
 * Holds the device tree shown in the pane. The tree has one root node for the first root device,
 * with that device's children sorted by display name. The tree is rebuilt when devices are added
 * to the cache and pruned when they are removed. The selected device becomes Current; the previous
 * device is saved and the new one is published as properties. On a save request, the link and its
 * panels are written to settings. The configuration monitor compares XML generated from the view
 * models with XML built from the stored devices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using Fenrevel.Link.Core;
using Fenrevel.Link.Core.ViewModels;
using Fenrevel.Link.Core.Xml;
using Fenrevel.RennoVex.Wpf.Properties.ViewModels;
using Fenrevel.RennoVex.IntelliViewLink.Xml;
using Fenrevel.Wpf;

namespace Fenrevel.RennoVex.IntelliViewLink.ViewModels
{
    sealed class LinkPaneViewModel : ItemObservableCollection<LinkTreeViewModel>, IDisposable, IPropertiesPublisher
    {
        readonly ILinkSettings _settings;
        readonly DeviceViewModelCache _devices;
        DeviceViewModel? _current;

        public LinkPaneViewModel(ILinkSettings settings, IAppMessaging messaging, DeviceViewModelCache devices)
        {
            _settings = settings;
            _devices = devices;
            // The comparer receives two delegates: one for XML from the current view models and
            // one for XML from the stored settings.
            ConfigurationMonitor = new ConfigurationChangeMonitor(messaging, new ConfigurationXmlComparer(GetXml, GetStoredXml));
            messaging.OnSaveRequested(Save);
            _devices.Added += OnDevicesAdded;
            _devices.Removed += OnDevicesRemoved;
        }

        public event EventHandler<IPropertiesHost?>? PublishProperties;

        public IConfigurationMonitor ConfigurationMonitor { get; }

        public DeviceViewModel? Current
        {
            get => _current;
            set
            {
                // The outgoing device is saved before the switch. Assigning the same device again
                // saves nothing.
                if (!ReferenceEquals(_current, value)) _current?.Save();
                // Properties are published only when the value actually changes.
                if (SetProperty(ref _current, value)) PublishProperties?.Invoke(this, Current);
            }
        }

        public void OnPropertiesPublished(IPropertiesHost? properties)
        {
        }

        public void Dispose() => ConfigurationMonitor?.Dispose();

        /// <summary>
        /// Returns null if the tree is empty or its root device is not an IntelliViewLinkViewModel.
        /// </summary>
        IntelliViewLinkViewModel? GetLink() => this.FirstOrDefault()?.Device as IntelliViewLinkViewModel;

        XDocument GetXml()
        {
            var link = GetLink();
            // Expects the tree's root to be a link view model.
            return _settings.GenerateXml(link!.AsLink(), GetPanels(link));
        }

        XDocument GetStoredXml()
        {
            var models = _settings.Devices;
            // The stored link is the first Link-type device; every Panel-type device counts as a
            // panel.
            var link = models.Where(d => d.Type == DeviceType.Link).Cast<Xml.Link>().FirstOrDefault();
            var panels = models.Where(d => d.Type == DeviceType.Panel).Cast<Fenrevel.Link.Core.Xml.Panel>();
            return _settings.GenerateXml(link, panels);
        }

        void Save()
        {
            // The current device is saved first so that its pending edits are included in what is
            // written.
            _current?.Save();
            var link = GetLink();
            _settings.Write(link?.AsLink(), GetPanels(link));
        }

        void Reload()
        {
            // Builds only one level below the root: its direct children.
            var tree = new LinkTreeViewModel(_devices.RootDevices.FirstOrDefault());
            tree.Devices.AddRange(_devices.RootDevices.FirstOrDefault()?.Devices.OrderBy(d => d.DisplayName).Select(d => new LinkTreeViewModel(d)));
            Reinitialize(tree.ToEnumerable());
            tree.Device.IsExpanded = true;
        }

        void DevicePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var device = (DeviceViewModel)sender;
            // Only a device becoming selected changes Current; deselection is ignored.
            if (e.PropertyName == nameof(DeviceViewModel.IsSelected) && device.IsSelected) Current = device;
        }

        void OnDevicesAdded(object sender, IEnumerable<DeviceViewModel> newDevices)
        {
            var devices = newDevices.ToList();
            devices.Intersect(_devices.RootDevices).ForEach(d => d.IsExpanded = true);
            devices.ForEach(d => d.PropertyChanged += DevicePropertyChanged);
            Reload();
        }

        void OnDevicesRemoved(object sender, IEnumerable<DeviceViewModel> devices)
        {
            var removedDevices = devices.ToList();
            removedDevices.ForEach(d => d.PropertyChanged -= DevicePropertyChanged);
            removedDevices.ForEach(RemoveFromTree);
            // Current survives if it is still in the cache. Otherwise it is cleared, and the
            // setter saves it first.
            if (_devices.Contains(Current)) return;
            Current = null;
        }

        void RemoveFromTree(DeviceViewModel device)
        {
            var tree = this.FirstOrDefault();
            // Searches only the root's direct children, which is the only level Reload builds.
            var node = tree?.Devices.FirstOrDefault(d => d.Device == device);
            tree?.Devices.Remove(node!);
        }

        /// <summary>
        /// Every child of the link is cast to PanelViewModel. A null link gives null panels.
        /// </summary>
        static IEnumerable<Fenrevel.Link.Core.Xml.Panel>? GetPanels(IntelliViewLinkViewModel? link) => link?.Devices.Cast<PanelViewModel>().Select(p => p.AsPanel());
    }
}
