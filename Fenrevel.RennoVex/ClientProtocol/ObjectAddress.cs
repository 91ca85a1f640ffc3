/*
 * Builds and renders object addresses, where a leading "#" marks an internal address. Server
 * addresses join the internal prefix, a text specific to the server kind and the number. The
 * display helpers strip that prefix or replace the address with a name, and the combined
 * name-and-address forms show the raw address only when it is not internal.
 */
namespace Fenrevel.RennoVex.ClientProtocol
{
    using System;

    public static class ObjectAddress
    {
        /// <summary>
        /// Computed by a getter, so the prefix properties in the Internal formats region can use it
        /// whatever the order of static initialization.
        /// </summary>
        public static string InternalAddressPrefix
        {
            get
            {
                return "#";
            }
        }

        public static string ServerNameSuffix
        {
            get
            {
                return " Server";
            }
        }

        public static string BacnetServerNameSuffix
        {
            get
            {
                return " BACnet Server";
            }
        }

        public static string AudioServerNameSuffix
        {
            get
            {
                return " Audio Server";
            }
        }

        public static string VideoServerNameSuffix
        {
            get
            {
                return "Video Server";
            }
        }

        public static string GuardianServerNameSuffix
        {
            get
            {
                return "Guardian Server";
            }
        }

        /// <summary>
        /// For example, number 3 gives "#Server 3".
        /// </summary>
        public static string FromServerNumber(int number)
        {
            return ServerAddressPrefix + number.ToStringInvariant();
        }

        public static string FromBacnetServerNumber(int number)
        {
            return BacnetServerAddressPrefix + number.ToStringInvariant();
        }

        public static string FromAudioServerNumber(int number)
        {
            return AudioServerAddressPrefix + number.ToStringInvariant();
        }

        public static string FromVideoServerNumber(int number)
        {
            return VideoServerAddressPrefix + number.ToStringInvariant();
        }

        public static string FromGuardianServerNumber(int number)
        {
            return GuardianServerAddressPrefix + number.ToStringInvariant();
        }

        public static string FromDisplayName(string displayName)
        {
            return InternalAddressPrefix + displayName;
        }

        /// <summary>
        /// Requires an address that starts with the prefix, because it drops the first
        /// InternalAddressPrefix.Length characters without checking them; a null address throws,
        /// and so does an empty one, since Substring(1) on an empty string is out of range.
        /// </summary>
        public static string ToInternalAddressDisplay(string address)
        {
            return address.Substring(InternalAddressPrefix.Length);
        }

        public static string ToAddressDisplay(string address)
        {
            return ToAddressDisplay(string.Empty, address);
        }

        /// <summary>
        /// Non-internal addresses come back unchanged. For internal ones the name is used unless it
        /// is empty, otherwise the address minus "#": ("", "#Zone") gives "Zone" and ("Lobby",
        /// "#Zone") gives "Lobby".
        /// </summary>
        public static string ToAddressDisplay(string name, string address)
        {
            if (!IsInternal(address))
                return address;

            return name.GetDefaultIfEmpty(ToInternalAddressDisplay(address));
        }

        public static string ToNameDisplay(string name, string address)
        {
            return name.GetDefaultIfEmpty(ToAddressDisplay(name, address));
        }

        /// <summary>
        /// Example: ("Pump", "12.3") gives "Pump : 12.3", but ("Pump", "#Server 1") gives just
        /// "Pump", because internal addresses are not appended.
        /// </summary>
        public static string ToNameAddressDisplay(string name, string address)
        {
            return ToNameDisplay(name, address).AppendIf(" : " + address, () => !IsInternal(address));
        }

        public static string ToAddressNameDisplay(string name, string address)
        {
            return ToNameDisplay(name, address).PrependIf(address + " : ", () => !IsInternal(address));
        }

        /// <summary>
        /// A null address counts as not internal instead of throwing.
        /// </summary>
        public static bool IsInternal(string address)
        {
            return address?.StartsWith(InternalAddressPrefix, StringComparison.InvariantCulture) ?? false;
        }

        #region Internal formats

        /// <summary>
        /// Each server prefix is combined with a number by the matching From...Number method above.
        /// </summary>
        public static string ServerAddressPrefix { get; } = InternalAddressPrefix + "Server ";

        public static string BacnetServerAddressPrefix { get; } = InternalAddressPrefix + "BACnet Server ";

        public static string AudioServerAddressPrefix { get; } = InternalAddressPrefix + "Audio Server ";

        public static string VideoServerAddressPrefix { get; } = InternalAddressPrefix + "Video Server";

        public static string GuardianServerAddressPrefix { get; } = InternalAddressPrefix + "Guardian Server";

        public static string ZonePlaceholderAddress { get; } = InternalAddressPrefix + "Zone";

        #endregion
    }
}
