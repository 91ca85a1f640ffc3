/*
 * Wraps a flash device record as a read-only view. The constructor copies the record's name,
 * address and type. For records that carry points, it keeps only the points IsValidPoint accepts,
 * each tagged with its index in the full point array. The point filter depends on the device type,
 * so pad systems keep some points that other devices would drop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenrevel.Panels.Configuration.PanelFlash;


namespace Fenrevel.RennoVex.Panels
{
    public sealed class PLinkDevice
    {
        private readonly IFlashDeviceRecord _plinkDevice;

        internal PLinkDevice(IFlashDeviceRecord plinkDevice)
        {
            _plinkDevice = plinkDevice;
            // Class A cards get a fixed display name in place of the header name.
            Name = (_plinkDevice.DeviceHeader.DeviceType == PLinkDeviceType.ClassACard) ? "Class A Expander" : _plinkDevice.DeviceHeader.Name;
            // An address of 0xFF becomes 0, and any other address is kept, so 3 stays 3.
            PLinkId = _plinkDevice.DeviceHeader.Address != 0xFF ? _plinkDevice.DeviceHeader.Address : 0;
            Type = _plinkDevice.DeviceHeader.DeviceType;
            
            // Records without points leave Points null, and a null point array gives an empty
            // sequence.
            if (_plinkDevice is IFlashDeviceWithPointsRecord deviceWithPoints)
            {
                // Array.IndexOf returns the position in the unfiltered array, so numbering keeps
                // the gaps left by dropped points. Points that compare equal share the first
                // match's index.
                Points = deviceWithPoints.Points?.Where(IsValidPoint).Select(p => new PlinkPoint(p, Array.IndexOf(deviceWithPoints.Points, p))).ToList() ?? Enumerable.Empty<PlinkPoint>();
            }
        }


        public int PLinkId { get; }
        public string Name { get; }
        public PLinkDeviceType Type { get; }
        public IEnumerable<PlinkPoint> Points { get; }

        private bool IsValidPoint(PointData point)
        {
            if (_plinkDevice.DeviceHeader.DeviceType == PLinkDeviceType.PadSystem)
            {
                // On a pad system, a point passes when both its type and function are in use, or
                // when its type is one of the two listed types whatever its function.
                if (point.PointType != PadDevicePointType.Unused && point.Function != PadDevicePointFunction.Unused)
                {
                    return true;
                }

                return point.PointType == PadDevicePointType.placeIn1DigOut5LED11 ||
                       point.PointType == PadDevicePointType.placeIn1rPLED1;
            }

            // Every other device type checks only the function.
            return point.Function != PadDevicePointFunction.Unused;
        }
    }
}
