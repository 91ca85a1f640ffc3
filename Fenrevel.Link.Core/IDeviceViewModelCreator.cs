/*
 * Builds a DeviceViewModel from a Device model and links it to a parent view model.
 */
using Fenrevel.Link.Core.Xml;

namespace Fenrevel.Link.Core
{
    public interface IDeviceViewModelCreator
    {
        DeviceViewModel Create(Device model, DeviceViewModel parent);
    }
}
