/*
 * Derives an uppercased part number from the tail of a serial number and maps it to a device type
 * through a fixed table. Part numbers not in the table yield the default ObjectType. IsPanel
 * chains this lookup with the type's own panel check.
 */
using System;
using System.Collections.Generic;
using Fenrevel.Network;
using Fenrevel.Network.Native;
using Fenrevel.RennoVex.ClientProtocol;


namespace Fenrevel.RennoVex.Panels
{
    public static class PanelSerialNumber
    {
        private const int PartNumberLength = 7;

        /// <summary>
        /// A null serial number throws at the Length access.
        /// </summary>
        public static string GetPartNumber(string serialNumber)
        {
            // The start index is taken seven characters from the end and clamped at zero: a
            // 12-character serial gives 5, a 4-character one gives 0.
            var lastIndex = Math.Max(0, serialNumber.Length - PartNumberLength);

            return serialNumber.TrimLength(lastIndex).ToUpperInvariant();
        }

        public static bool IsPanel(string serialNumber)
        {
            return GetDeviceType(serialNumber).IsPanel();
        }


        public static ObjectType GetDeviceType(string serialNumber)
        {
            // Repeats GetPartNumber's steps before the table lookup.
            var lastIndex = Math.Max(0, serialNumber.Length - PartNumberLength);
            var partNumber = serialNumber.TrimLength(lastIndex).ToUpperInvariant();

            return GetDeviceTypeByPartNumber(partNumber);
        }


        public static ObjectType GetDeviceTypeByPartNumber(string partNumber)
        {
            // Null becomes an empty string because Dictionary rejects null keys; a missing key
            // returns default(ObjectType).
            return PartNumberTypeMapping.GetValueOrDefault(partNumber ?? string.Empty, default(ObjectType));
        }

        /// <summary>
        /// The dictionary uses the default case-sensitive comparer and its keys are uppercase,
        /// which is why the inputs are uppercased before lookup.
        /// </summary>
        private static Dictionary<string, ObjectType> PartNumberTypeMapping { get; } = new Dictionary<string, ObjectType>
        {
            {"AFC50", ObjectType.AFC50 },
            {"AFC100", ObjectType.AFC100 },
            {"AFC1000", ObjectType.AFC1000 },
            {"IPA60", ObjectType.IPA60 },
            {"IPA100", ObjectType.IPA100 },
            {"IPA4000", ObjectType.IPA4000 },
            {"ARC100", ObjectType.ARC100 },
            {"PFC4064", ObjectType.PFC4064 }
        };
    }
}
