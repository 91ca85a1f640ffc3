/*
 * Keeps a flat index of every device view model in a tree, keyed by Id, plus the list of
 * parentless roots. It subscribes to each indexed device's Devices collection. Children added or
 * removed anywhere in the tree are then indexed or dropped along with their subtrees and announced
 * through Added or Removed. The two Update methods bulk-load devices. While they run, the update
 * flag makes the collection handler ignore their own inserts, and Added is raised once for the
 * batch afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Fenrevel.Link.Core.ViewModels;
using Fenrevel.Link.Core.Xml;
using Fenrevel.RennoVex.Panels;

namespace Fenrevel.Link.Core
{
    public sealed class DeviceViewModelCache : ICollection<DeviceViewModel>
    {
        private readonly DeviceViewModelFactory _factory;
        /// <summary>
        /// True only while an Update runs. Collection changes raised then are skipped because
        /// Update indexes those devices itself.
        /// </summary>
        private bool _isUpdating;
        private readonly List<DeviceViewModel> _root = new List<DeviceViewModel>();
        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so every indexed device needs a distinct Id.
        /// </summary>
        private readonly Dictionary<String, DeviceViewModel> _devices = new Dictionary<String, DeviceViewModel>();

        public DeviceViewModelCache(DeviceViewModelFactory factory) => _factory = factory;

        public event EventHandler<IEnumerable<DeviceViewModel>> Added;
        public event EventHandler<IEnumerable<DeviceViewModel>> Removed;

        int ICollection<DeviceViewModel>.Count => _devices.Count;
        bool ICollection<DeviceViewModel>.IsReadOnly => false;
        public IEnumerable<DeviceViewModel> RootDevices => _root;

        public DeviceViewModel Get(string id) => _devices.GetValueOrDefault(id);
        
        /// <summary>
        /// Each panel is created with the first root as parent, indexed, and appended to that
        /// root's children. With no root yet, the parent passed is null, and a device whose Parent
        /// is null is added as a root.
        /// </summary>
        public void Update(IEnumerable<PanelConfigurationWrapper> panelData)
        {
            List<DeviceViewModel> devices = new List<DeviceViewModel>();
            _isUpdating = true;
            try
            {
                foreach (var panelWrapper in panelData)
                {
                    DeviceViewModel device = DeviceViewModelFactory.Create(panelWrapper, _root.FirstOrDefault());
                    AddInternal(device);
                    devices.Add(device);
                    // This insert raises CollectionChanged, which the handler ignores because
                    // _isUpdating is set.
                    _root.FirstOrDefault()?.Devices.Add(device);
                }
            }
            finally
            {
                // Clearing the flag in finally keeps later tree edits tracked even if creating a
                // view model throws.
                _isUpdating = false;
            }

            // Handlers are attached only after the flag is cleared and the whole batch is indexed.
            devices.ForEach(Attach);
            OnAdded(devices);
        }

        /// <summary>
        /// The view model is built first, but a device whose Id is already indexed is skipped, so
        /// repeating a call adds only new devices. Link devices get a null parent; others get the
        /// first root as parent, though only panel view models are inserted into that root's
        /// Devices.
        /// </summary>
        public void Update(IEnumerable<Device> devices)
        {
            List<DeviceViewModel> added = new List<DeviceViewModel>();
            _isUpdating = true;
            foreach (var model in devices)
            {
                DeviceViewModel device = _factory.Create(model, model.Type == DeviceType.Link ? null : _root.FirstOrDefault());
                if (Get(device.Id) == null)
                {
                    AddInternal(device);
                    added.Add(device);
                    
                    if (device is PanelViewModel)
                    {
                        _root.FirstOrDefault()?.Devices.Add(device);
                    }
                }
            }

            _isUpdating = false;
            added.ForEach(Attach);
            OnAdded(added);
        }

        /// <summary>
        /// Indexes one device only. Its children are not walked and no handler is attached; Attach
        /// does that separately.
        /// </summary>
        private void AddInternal(DeviceViewModel device)
        {
            _devices.Add(device.Id, device);
            if (device.Parent == null)
            {
                _root.Add(device);
            }
        }

        private void Attach(DeviceViewModel device)
        {
            device.Devices.CollectionChanged += OnDevicesCollectionChanged;
        }

        /// <summary>
        /// On Add, the devices Flatten yields for each new item are indexed, subscribed and
        /// reported through Added. On Remove, the flattened removed items are unsubscribed and
        /// unindexed. Replace and Reset throw.
        /// </summary>
        private void OnDevicesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_isUpdating)
            {
                return;
            }
            
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    List<DeviceViewModel> addedDevices = e.NewItems.Cast<DeviceViewModel>().SelectMany(device => device.Flatten(d => d.Devices)).ToList();
                    // An added subtree containing an Id already in the index makes AddInternal
                    // throw from Dictionary.Add.
                    addedDevices.Where(d => d != null).ForEach(AddInternal);
                    addedDevices.Where(d => d != null).ForEach(Attach);
                    OnAdded(addedDevices);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    IReadOnlyCollection<DeviceViewModel> removedDevices = e.OldItems.Cast<DeviceViewModel>().SelectMany(device => device.Flatten(d => d.Devices)).ToList();
                    RemoveInternal(removedDevices);
                    break;
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Reset:
                    throw new InvalidOperationException();
            }
        }

        private void RemoveInternal(IReadOnlyCollection<DeviceViewModel> devices)
        {
            devices.ForEach(d => d.Devices.CollectionChanged -= OnDevicesCollectionChanged);
            devices.Where(device => device != null)
                   .ForEach(device => _devices.Remove(device.Id));
            // Unlike OnAdded, Removed is raised even when the list is empty.
            Removed?.Invoke(this, devices);
        }

        private void OnAdded(IReadOnlyCollection<DeviceViewModel> devices)
        {
            if (devices.Count > 0)
            {
                Added?.Invoke(this, devices);
            }
        }

        /// <summary>
        /// Indexes and subscribes only the item itself, not its children. A null item is ignored.
        /// </summary>
        void ICollection<DeviceViewModel>.Add(DeviceViewModel item)
        {
            if (item != null)
            {
                AddInternal(item);
                Attach(item);
                OnAdded(item.ToEnumerable().ToList());
            }
        }

        bool ICollection<DeviceViewModel>.Remove(DeviceViewModel item)
        {
            // Reports whether the item was cached; a removed root is taken out of the root list.
            bool result = _devices.ContainsKey(item.Id);
            _root.Remove(item);
            // The flattened subtree is unindexed and Removed is raised even when the item was not
            // cached.
            RemoveInternal(item.Flatten(d => d.Devices).ToList());
            return result;
        }

        /// <summary>
        /// Empties the index and root list without raising Removed.
        /// </summary>
        void ICollection<DeviceViewModel>.Clear()
        {
            _devices.Clear();
            _root.Clear();
        }

        bool ICollection<DeviceViewModel>.Contains(DeviceViewModel item) => item != null && _devices.ContainsKey(item.Id);

        /// <summary>
        /// Copying and enumeration cover the whole index, not only the roots.
        /// </summary>
        void ICollection<DeviceViewModel>.CopyTo(DeviceViewModel[] array, int arrayIndex) => _devices.Values.CopyTo(array, arrayIndex);

        public IEnumerator<DeviceViewModel> GetEnumerator() => _devices.Values.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
