/*
 * Copies one panel-link point's name, address, type and function into read-only properties when
 * the point is built.
 */
using Fenrevel.Panels.Configuration.PanelFlash;


namespace Fenrevel.RennoVex.Panels
{
    public sealed class PlinkPoint
    {
        /// <summary>
        /// The index must be the position in the device's full, unfiltered point array, since the
        /// sub-address cutoff depends on it.
        /// </summary>
        internal PlinkPoint(PointData point, int index)
        {
            PointType = point.PointType;
            PointFunction = point.Function;
            PointId = point.Address;
            // Only points at index 127 or above carry a sub-address; earlier ones report -1.
            SubAddrId = index >= 127 ? point.SubAddress : -1;
            Name = point.Name;
        }

        public string Name { get; }
        public int PointId { get; }
        /// <summary>
        /// A value of -1 means no sub-address.
        /// </summary>
        public int SubAddrId { get; }
        public PadDevicePointType PointType { get; }
        public PadDevicePointFunction PointFunction { get; }
    }
}
