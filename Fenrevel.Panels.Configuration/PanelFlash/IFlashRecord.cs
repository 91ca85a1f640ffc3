/*
 * Layers the flash record contracts: every type can Init, Serialize and Deserialize. A record adds
 * a FlashHeader, a device record adds a device header, and a device-with-points record adds a
 * PointData array.
 */
using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
    public interface IFlashRecord : IFlashSerializable
    {
        FlashHeader Header { get; set; }
    }

    public interface IFlashDeviceRecord : IFlashRecord, IFlashSerializable
    {
        PDeviceFlashHeader DeviceHeader { get; set; }
    }

    public interface IFlashDeviceWithPointsRecord : IFlashDeviceRecord, IFlashRecord, IFlashSerializable
    {
        PointData[] Points { get; set; }
    }

    public interface IFlashSerializable
    {
        void Init();
        void Serialize(Stream stream);

        void Deserialize(Stream stream);
    }
}
