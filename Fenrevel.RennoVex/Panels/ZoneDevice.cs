/*
 * Holds a zone's name and the number its caller assigns; PanelConfigurationWrapper passes the
 * zone's array index.
 */
using Fenrevel.Panels.Configuration.PanelFlash;


namespace Fenrevel.RennoVex.Panels
{
    public sealed class ZoneDevice
    {
        public ZoneDevice(ZoneData zone, int zoneNumber)
        {
            Name = zone.Name;
            Number = zoneNumber;
        }

        public string Name { get; }

        public int Number { get; }
    }
}
