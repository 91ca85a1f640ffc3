/*
 * A named device property with a raw object value and a display string.
 */
namespace Fenrevel.RennoVex.ClientProtocol
{
    public interface IDeviceProperty
    {
        string Name { get; }
        object Value { get; }
        string DisplayValue { get; }
    }
}
