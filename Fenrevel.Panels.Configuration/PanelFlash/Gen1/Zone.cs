/*
 * Holds the zone table record: a flash header followed by a fixed-count array of ZoneData, written
 * and read in that order. Init prepares a fresh record with the array at full size.
 */
using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash.Gen1
{
    internal sealed class Zone : IFlashRecord
    {
        public void Init()
        {
            Structure.InitFields(this);
            // 1504 entries, the count Serialize and Deserialize use.
            ZoneData = Structure.NewArray<ZoneData>(PanelFlash.Zone.MaximumNumberOfZones);
        }

        private FlashHeader _header;
        private ZoneData[] _zoneData;

        public FlashHeader Header
        {
            get => _header;
            set => _header = value;
        }

        public ZoneData[] ZoneData
        {
            get => _zoneData;
            set => _zoneData = value;
        }

        public void Serialize(Stream stream)
        {
            _header.Serialize(stream);
            Structure.SerializeArray(stream, _zoneData, PanelFlash.Zone.MaximumNumberOfZones);
        }

        /// <summary>
        /// Builds a new header and takes a new array from the stream, replacing the references held
        /// before instead of filling them in.
        /// </summary>
        public void Deserialize(Stream stream)
        {
            _header = new FlashHeader();
            _header.Deserialize(stream);
            _zoneData = Structure.DeserializeArray<ZoneData>(stream, PanelFlash.Zone.MaximumNumberOfZones);
        }
    }
}
