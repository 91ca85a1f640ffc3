/*
 * Holds the URI, name and object type of a device reported by the network, plus a list of display
 * properties that enumerating the object walks.
 */
using System;
using System.Collections.Generic;
using Fenrevel.Network.Native;

namespace Fenrevel.RennoVex.ClientProtocol
{
    public class DeviceProperties : IEnumerable<IDeviceProperty>
    {
        public DeviceProperties(ObjectUri uri, string name, ObjectType deviceType)
        {
            Uri = uri;
            Name = name;
            Type = deviceType;
        }

        /// <summary>
        /// Shared placeholder with a null URI and name and the Root type.
        /// </summary>
        public static DeviceProperties None { get; } = new DeviceProperties(null, null, ObjectType.Root);

        public ICollection<IDeviceProperty> Properties { get; } = new List<IDeviceProperty>();

        public string Uri { get; }

        public string Name { get; }

        public ObjectType Type { get; }

        protected void Add(IDeviceProperty item)
        {
            // Properties whose display value is null, empty or whitespace are silently skipped.
            if(!string.IsNullOrWhiteSpace(item.DisplayValue))
            {
                Properties.Add(item);
            }
        }

        public IEnumerator<IDeviceProperty> GetEnumerator()
        {
            return Properties.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
