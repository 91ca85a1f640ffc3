/*
 * Default creator that builds a plain DeviceViewModel from the model's name and the given parent.
 */
using Fenrevel.Link.Core.Xml;

namespace Fenrevel.Link.Core
{
    public class DeviceViewModelCreator : IDeviceViewModelCreator
    {
        public virtual DeviceViewModel Create(Device model, DeviceViewModel parent) => new DeviceViewModel(model.Name, parent);
    }
}
