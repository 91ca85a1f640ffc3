/*
 * Extension helpers over a PanelConfiguration, which is enumerated as a sequence of records: they
 * filter those records down to flash device records, pick a device by type and address, then find
 * a point, zone or smoke control entry inside it. The lookups build on each other, with GetPoint
 * calling GetPLink, which calls GetStructList. Lookups return null when nothing matches, except
 * GetSmokeControlOptions, which throws when a smoke control record exists but has no entry for the
 * zone. IndexNotOf is a standalone string scan.
 */
using Fenrevel.Panels.Configuration;
using Fenrevel.Panels.Configuration.PanelFlash;
using System.Collections.Generic;
using System.Linq;

namespace Fenrevel.Panel.Database
{
    public static class Extensions
    {
        /// <summary>
        /// Returns the index of the first character at or after pos that is not in chars, or -1 if
        /// every one is. An empty chars returns pos itself, or -1 past the end.
        /// </summary>
        public static int IndexNotOf(this string source, string chars, int pos = 0)
        {
            if (source == null)
                throw new System.ArgumentNullException("source");

            if (chars == null)
                throw new System.ArgumentNullException("chars");

            // An empty source returns -1 before chars is looked at, so an empty chars never
            // returns pos here.
            if (source.Length == 0)
                return -1;

            if (chars.Length == 0)
                return pos < source.Length ? pos : -1;

            // For example, source "  ab" with chars " " and pos 0 skips indexes 0 and 1 and
            // returns 2.
            for (var i = pos; i < source.Length; i++)
            {
                if (chars.IndexOf(source[i]) == -1)
                {
                    return i;
                }
            }

            return -1;
        }

        public static IEnumerable<IFlashDeviceRecord> GetStructList(this PanelConfiguration panel, PLinkDeviceType type)
        {
            // Keeps only records that are IFlashDeviceRecord and whose header type equals type;
            // the query is lazy and runs when enumerated.
            return panel.Where(x => x as IFlashDeviceRecord != null).Select(z => z as IFlashDeviceRecord).Where(y => y.DeviceHeader.DeviceType == type);
        }

        public static IEnumerable<IFlashDeviceWithPointsRecord> GetStructWithPointsList(this PanelConfiguration panel)
        {
            return panel.Where(x => x as IFlashDeviceWithPointsRecord != null).Select(z => z as IFlashDeviceWithPointsRecord);
        }

        public static IEnumerable<IFlashDeviceRecord> GetPLinkStructList(this PanelConfiguration panel)
        {
            return panel.Where(x => x as IFlashDeviceRecord != null).Select(z => z as IFlashDeviceRecord);
        }

        public static IFlashDeviceRecord GetStruct(this PanelConfiguration panel, PLinkDeviceType type)
        {
            IFlashDeviceRecord retVal = null;
            // Returns the first record of the given type, or null if there is none.
            var list = panel.GetStructList(type);
            if (list.Any())
            {
                retVal = list.First();
            }

            return retVal;
        }

        public static IFlashRecord GetPLink(this PanelConfiguration panel, PLinkDeviceType plinkType, int plinkAddress)
        {
            IFlashDeviceRecord retVal = null;
            // A stored address of 255 also matches a requested address of 0, so asking for type T
            // at 0 finds a T record stored at 255.
            var list = panel.GetStructList(plinkType).Where(x => ((x.DeviceHeader.Address == plinkAddress) || ((x.DeviceHeader.Address == 255) && (plinkAddress == 0))));
            if (list.Any())
            {
                retVal = list.First();
            }

            return retVal;
        }

        public static PointData GetPoint(this PanelConfiguration panel, PLinkDeviceType plinkType, int plinkAddress, int pointAddress, int pointSubaddress)
        {
            var subaddress = pointSubaddress;
            var device = panel.GetPLink(plinkType, plinkAddress) as IFlashDeviceWithPointsRecord;
            if (device != null)
            {
                int start = 0;
                int end = device.Points.Length;
                // A subaddress of -1 scans every point for subaddress 0. Any other value starts
                // the scan at index 127, so points below it are never matched, and a Points array
                // of 127 or fewer entries returns null.
                if (subaddress == -1)
                {
                    subaddress = 0;
                }
                else
                {
                    start = 127;
                }

                for (var index = start; index < end; index++)
                {
                    if ((device.Points[index].Address == pointAddress) && (device.Points[index].SubAddress == subaddress))
                    {
                        return device.Points[index];
                    }
                }
            }

            return null;
        }

        public static ZoneData GetZone(this PanelConfiguration panel, int zoneNumber)
        {
            Zone zone = panel.GetStruct<Zone>();

            // Zone numbers are 1-based: zone 1 reads ZoneData[0], and 0, negatives or numbers past
            // the array length give null.
            if ((zone != null) && (zoneNumber > 0) && (zoneNumber <= zone.ZoneData.Length))
            {
                return zone.ZoneData[zoneNumber - 1];
            }

            return null;
        }

        public static SmokeControlZoneOptions GetSmokeControlOptions(this PanelConfiguration panel, int zoneNumber)
        {
            SmokeControlZoneOptions retVal = null;
            SmokeControl smokecontrol = panel.GetStruct<SmokeControl>();
            if (smokecontrol != null)
            {
                // First throws InvalidOperationException when no option has ParentZone equal to
                // zoneNumber; null is returned only when there is no SmokeControl record.
                return smokecontrol.SmokeControlZoneOptions.First(s => s.ParentZone == zoneNumber);
            }

            return retVal;
        }

        public static bool IsValidPoint(this PanelConfiguration panel, IFlashDeviceWithPointsRecord plink, PointData point)
        {
            // For EtherNetIp devices, a point is valid when both its type and function are set, or
            // when its type is DrillInput or DrillSelect whatever its function is.
            if (plink.DeviceHeader.DeviceType == PLinkDeviceType.EtherNetIp)
            {
                if (((point.PointType != PadDevicePointType.Unused) && (point.Function != PadDevicePointFunction.Unused)))
                {
                    return true;
                }

                switch (point.PointType)
                {
                    case PadDevicePointType.DrillInput:
                        return true;
                    case PadDevicePointType.DrillSelect:
                        return true;
                    default:
                        return false;
                }
            }
            else
            {
                // Other device types are judged by function alone, so a point with an Unused type
                // still counts if its function is set.
                return point.Function != PadDevicePointFunction.Unused;
            }
        }
    }
}
