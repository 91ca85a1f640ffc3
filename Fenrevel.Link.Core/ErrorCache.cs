namespace Fenrevel.Link.Core
{
   using System;
   using System.Collections;
   using System.Collections.Generic;
   using System.Collections.ObjectModel;
   using System.Collections.Specialized;
   using System.Linq;
   using Fenrevel.Link.Core.IpcClientComms;

   /// <summary>
   /// An observable cache containing information about device trouble. Fires event handlers when devices are added or removed.
   /// </summary>
   public sealed class ErrorCache : ObservableCollection<DeviceStatus>, ICollection<DeviceStatus>
   {
      #region Fields

      /// <summary>
      /// Receives the aggregate "any trouble present" flag after each merge or clear.
      /// </summary>
      private readonly IAppMessaging _messaging;
      private readonly Func<string, DeviceViewModel> _getDevice;
      /// <summary>
      /// Holds the real contents, keyed by address plus status key; the base collection stays
      /// empty, and enumeration reads from here.
      /// </summary>
      private readonly Dictionary<string, DeviceStatus> _errors = new Dictionary<string, DeviceStatus>();

      #endregion Fields

      #region Construction

      /// <summary>
      /// Initializes a new instance of the <see cref="ErrorCache"/> class.
      /// </summary>
      /// <param name="messaging">Responsible for sending events to show error indicators.</param>
      /// <param name="getDevice">A function that returns a device view model by its ID.</param>
      public ErrorCache(IAppMessaging messaging, Func<string, DeviceViewModel> getDevice)
      {
         _messaging = messaging;
         _getDevice = getDevice;
      }

      #endregion Construction

      #region Properties

      /// <summary>
      /// Gets the link configuration XML as received from the IPC.
      /// </summary>
      /// <value>The message xml.</value>
      public object MessageXml { get; private set; }

      #endregion Properties

      #region ICollection<DeviceStatus> Members

      /// <summary>
      /// Gets the number of statuses in the cache.
      /// </summary>
      public new int Count => _errors.Count;

      bool ICollection<DeviceStatus>.IsReadOnly => false;

      bool ICollection<DeviceStatus>.Contains(DeviceStatus item)
      {
         // Null is never contained, rather than throwing.
         return item != null && _errors.ContainsKey(CreateKey(item));
      }

      void ICollection<DeviceStatus>.CopyTo(DeviceStatus[] array, int arrayIndex)
      {
         _errors.Values.CopyTo(array, arrayIndex);
      }

      void ICollection<DeviceStatus>.Clear()
      {
         _errors.Clear();
         OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
         // Listeners are told there is no trouble left.
         SendErrorUpdate();
      }

      /// <summary>
      /// Adds a new trouble to the cache.
      /// </summary>
      /// <param name="item">The device status.</param>
      public new void Add(DeviceStatus item)
      {
         if (item != null && item.IsTrouble)
         {
            var key = CreateKey(item);
            if (_errors.TryGetValue(key, out var existingError) && item.IsRemoved)
            {
               Remove(existingError);
            }
            else if (!_errors.ContainsKey(key) && !item.IsRemoved && _getDevice(item.Address) is { } device)
            {
               _errors.Add(key, item);
               // The device's own error list is kept in step with the cache.
               device.Errors.Add(item);
               OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
            }
         }
         else
         {
            UpdateInformation(item);
         }
      }

      /// <summary>
      /// Removes the specified status from the cache.
      /// </summary>
      /// <param name="item">The status.</param>
      public new bool Remove(DeviceStatus item)
      {
         if (item != null)
         {
            var key = CreateKey(item);
            if (_errors.ContainsKey(key))
            {
               _errors.Remove(key);
               _getDevice(item.Address)?.Errors.Remove(item);
               OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item));
               return true;
            }
         }

         return false;
      }

      #endregion ICollection<DeviceStatus> Members

      /// <summary>
      /// Removes all statuses associated with the specified device.
      /// </summary>
      /// <param name="device">The device.</param>
      public void Remove(DeviceViewModel device)
      {
         // Matches the device's ID before the key's separator, case-insensitive, so device "1"
         // does not match the keys of device "10".
         _errors.Keys.Where((k) => k.StartsWith(device.Id + " ", StringComparison.OrdinalIgnoreCase)).ToList().ForEach((key) => Remove(_errors[key]));
         SendErrorUpdate();
      }

      /// <summary>
      /// Merges the specified statuses into the cache, removing those no longer reported.
      /// </summary>
      /// <param name="errors">The reported statuses.</param>
      public void Merge(IEnumerable<DeviceStatus> errors)
      {
         // The statuses are enumerated more than once here, so the sequence should be replayable.
         var errorKeys = errors.Select((e) => CreateKey(e)).ToHashSet();

         // The keys are copied before removal, because Remove changes the dictionary being
         // filtered.
         _errors.Keys.Where((e) => !errorKeys.Contains(e)).ToHashSet().ForEach((e) => Remove(_errors[e]));
         errors.ForEach((e) => Add(e));

         SendErrorUpdate();
      }

      private void UpdateInformation(DeviceStatus item)
      {
         if (!item.IsTrouble)
         {
            // Only the link reports non-trouble statuses, namely its alternate hostname, so the
            // device found is cast to the link view model.
            var device = (LinkViewModel)_getDevice(item.Address);
            device.Hostname = item.Message.IsNullOrEmpty() ? null : item.Message;
         }
      }

      private void SendErrorUpdate()
      {
         _messaging.DeviceErrorUpdated(_errors.Count > 0);
      }

      /// <summary>
      /// Example: address "3" with key "connectionTrouble" gives "3 connectionTrouble".
      /// </summary>
      private static string CreateKey(DeviceStatus error)
      {
         return error.Address + " " + error.Key;
      }

      #region IEnumerable<DeviceStatus> Members

      /// <summary>
      /// Returns an enumerator that iterates through the cache.
      /// </summary>
      /// <returns>An enumerator that iterates through the cache.</returns>
      public new IEnumerator<DeviceStatus> GetEnumerator()
      {
         return _errors.Values.GetEnumerator();
      }

      IEnumerator IEnumerable.GetEnumerator()
      {
         return GetEnumerator();
      }

      #endregion IEnumerable<DeviceStatus> Members
   }
}
