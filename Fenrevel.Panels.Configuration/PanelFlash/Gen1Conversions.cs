/*
 * Maps each older (Gen1) flash record type to its newer counterpart and back through paired Up and
 * Down extension methods, one pair per record type. Composite records convert part by part: zones
 * through their ZoneData entries, each device record through the shared point helpers, and dialers
 * through their table entries and IP targets. Up fills what the older layout lacks with fixed
 * values, such as point addresses taken from position and in-use flags worked out from event
 * masks. Down drops those values or folds them back into the older fields. A panel mask naming
 * several panels, IP entries past the fifth and a receiver's DHCP name do not survive a round trip
 * through both directions.
 */
using System.Linq;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
    /// <summary>
    /// Converts the records that older panels store in their own layout (namespace Gen1) up to the
    /// newer layout, and back down. Fields both layouts share are copied; a field only the newer
    /// layout has gets its default on the way up and is dropped on the way down.
    /// </summary>
    internal static class Gen1Conversions
    {
        /// <summary>
        /// The older IP dialer holds 5 reporting entries where the newer one holds 64.
        /// </summary>
        private const int Gen1IPReportingTableEntries = 5;

        #region System Options

        /// <summary>
        /// Init runs before any copy, so every shared field assigned below overwrites whatever Init
        /// set, and only the fields left unassigned here keep Init's values.
        /// </summary>
        public static SystemOptions Up(this Gen1.SystemOptions source)
        {
            var result = new SystemOptions();
            // Init gives the newer-only settings (system flags, SNTP servers, database version,
            // network and panel ids, last update time) their empty values.
            result.Init();
            result.Header = source.Header;
            result.RemoteAccessUsername = source.RemoteAccessUsername;
            result.RemoteAccessPassword = source.RemoteAccessPassword;
            result.PanelName = source.PanelName;
            result.DefaultOutgoingEmailAddress = source.DefaultOutgoingEmailAddress;
            result.DefaultOutgoingPhoneNumber = source.DefaultOutgoingPhoneNumber;
            result.SystemOptionFlags = source.SystemOptionFlags;
            result.DisplayOption = source.DisplayOption;
            result.SlcBlinkOption = source.SlcBlinkOption;
            result.TimeZone = source.TimeZone;
            result.AlarmVerificationTime = source.AlarmVerificationTime;
            result.WaterFlowDelay = source.WaterFlowDelay;
            result.AcReportDelay = source.AcReportDelay;
            result.LowAcDoorHolderDelay = source.LowAcDoorHolderDelay;
            result.HolidaySchedules = source.HolidaySchedules;
            result.WorkWeek = source.WorkWeek;
            result.NightStart = source.NightStart;
            result.NightEnd = source.NightEnd;
            result.AutoTestTime = source.AutoTestTime;
            result.DstStartDate = source.DstStartDate;
            result.DstEndDate = source.DstEndDate;
            result.SystemIdleMessage = source.SystemIdleMessage;
            // Init leaves the reserved words unset, and Serialize writes all of them.
            result.ReservedBytes = new ushort[SystemOptions.ReservedSize];
            return result;
        }

        /// <summary>
        /// Copies exactly the shared fields Up copies, so Down(Up(x)) gives back x's shared fields
        /// unchanged, while newer-only settings that Init set or that were edited later are lost on
        /// the way down.
        /// </summary>
        public static Gen1.SystemOptions Down(this SystemOptions source)
        {
            return new Gen1.SystemOptions
            {
                Header = source.Header,
                RemoteAccessUsername = source.RemoteAccessUsername,
                RemoteAccessPassword = source.RemoteAccessPassword,
                PanelName = source.PanelName,
                DefaultOutgoingEmailAddress = source.DefaultOutgoingEmailAddress,
                DefaultOutgoingPhoneNumber = source.DefaultOutgoingPhoneNumber,
                SystemOptionFlags = source.SystemOptionFlags,
                DisplayOption = source.DisplayOption,
                SlcBlinkOption = source.SlcBlinkOption,
                TimeZone = source.TimeZone,
                AlarmVerificationTime = source.AlarmVerificationTime,
                WaterFlowDelay = source.WaterFlowDelay,
                AcReportDelay = source.AcReportDelay,
                LowAcDoorHolderDelay = source.LowAcDoorHolderDelay,
                HolidaySchedules = source.HolidaySchedules,
                WorkWeek = source.WorkWeek,
                NightStart = source.NightStart,
                NightEnd = source.NightEnd,
                AutoTestTime = source.AutoTestTime,
                DstStartDate = source.DstStartDate,
                DstEndDate = source.DstEndDate,
                SystemIdleMessage = source.SystemIdleMessage
            };
        }

        #endregion

        #region Zones

        /// <summary>
        /// Converts each zone entry in order into a new array, so the zone count and every zone's
        /// position are kept; the header is carried over as is.
        /// </summary>
        public static Zone Up(this Gen1.Zone source)
        {
            return new Zone
            {
                Header = source.Header,
                ZoneData = source.ZoneData.Select(z => z.Up()).ToArray()
            };
        }

        public static Gen1.Zone Down(this Zone source)
        {
            return new Gen1.Zone
            {
                Header = source.Header,
                ZoneData = source.ZoneData.Select(z => z.Down()).ToArray()
            };
        }

        /// <summary>
        /// Down(Up(z)) returns z's fields unchanged; the other way round, Up(Down(z)) resets the
        /// low temperature sensitivity to the default and the activation delay to 0, because Down
        /// drops both.
        /// </summary>
        private static ZoneData Up(this Gen1.ZoneData source)
        {
            return new ZoneData
            {
                Name = source.Name,
                ZoneStyle = source.ZoneStyle,
                AbortSwitchStyle = source.AbortSwitchStyle,
                Flags = source.Flags,
                AlarmCount = source.AlarmCount,
                DaySensitivity = source.DaySensitivity,
                NightSensitivity = source.NightSensitivity,
                HeatSensitivity = source.HeatSensitivity,
                ComboHeatSensitivity = source.ComboHeatSensitivity,
                // The older layout has no low temperature setting, so a zone gets the default.
                LowTempHeatSensitivity = ZoneData.DefaultLowTempSensitivity,
                PreDischargeTimer = source.PreDischargeTimer,
                ManualReleaseDischargeTimer = source.ManualReleaseDischargeTimer,
                SoakTime = source.SoakTime,
                AutoSilenceTimer = source.AutoSilenceTimer,
                AutoUnsilenceTimer = source.AutoUnsilenceTimer,
                SilenceInhibitTimer = source.SilenceInhibitTimer,
                RestoreDelayTimer = source.RestoreDelayTimer,
                // Nor an activation delay: the zone activates at once.
                ActivationDelayTimer = 0,
                PreDischargeOutputPattern = source.PreDischargeOutputPattern,
                OutputPattern = source.OutputPattern
            };
        }

        /// <summary>
        /// Lists every field of Up except LowTempHeatSensitivity and ActivationDelayTimer, the two
        /// the older zone has no place for.
        /// </summary>
        private static Gen1.ZoneData Down(this ZoneData source)
        {
            return new Gen1.ZoneData
            {
                Name = source.Name,
                ZoneStyle = source.ZoneStyle,
                AbortSwitchStyle = source.AbortSwitchStyle,
                Flags = source.Flags,
                AlarmCount = source.AlarmCount,
                DaySensitivity = source.DaySensitivity,
                NightSensitivity = source.NightSensitivity,
                HeatSensitivity = source.HeatSensitivity,
                ComboHeatSensitivity = source.ComboHeatSensitivity,
                PreDischargeTimer = source.PreDischargeTimer,
                ManualReleaseDischargeTimer = source.ManualReleaseDischargeTimer,
                SoakTime = source.SoakTime,
                AutoSilenceTimer = source.AutoSilenceTimer,
                AutoUnsilenceTimer = source.AutoUnsilenceTimer,
                SilenceInhibitTimer = source.SilenceInhibitTimer,
                RestoreDelayTimer = source.RestoreDelayTimer,
                PreDischargeOutputPattern = source.PreDischargeOutputPattern,
                OutputPattern = source.OutputPattern
            };
        }

        #endregion

        #region Devices With Points

        /// <summary>
        /// Every device pair from here on copies the device header and converts the points through
        /// UpPoints or DownPoints; the pairs differ only in the record type they build.
        /// </summary>
        public static SlcLoop Up(this Gen1.SlcLoop source)
        {
            return new SlcLoop { DeviceHeader = source.DeviceHeader, Points = UpPoints(source.Points) };
        }

        public static Gen1.SlcLoop Down(this SlcLoop source)
        {
            return new Gen1.SlcLoop { DeviceHeader = source.DeviceHeader, Points = DownPoints(source.Points) };
        }

        public static PowerSupply Up(this Gen1.PowerSupply source)
        {
            return new PowerSupply { DeviceHeader = source.DeviceHeader, Points = UpPoints(source.Points) };
        }

        public static Gen1.PowerSupply Down(this PowerSupply source)
        {
            return new Gen1.PowerSupply { DeviceHeader = source.DeviceHeader, Points = DownPoints(source.Points) };
        }

        public static Pfc6006SmpPowerSupply Up(this Gen1.Pfc6006SmpPowerSupply source)
        {
            return new Pfc6006SmpPowerSupply { DeviceHeader = source.DeviceHeader, Points = UpPoints(source.Points) };
        }

        public static Gen1.Pfc6006SmpPowerSupply Down(this Pfc6006SmpPowerSupply source)
        {
            return new Gen1.Pfc6006SmpPowerSupply { DeviceHeader = source.DeviceHeader, Points = DownPoints(source.Points) };
        }

        public static Pfc6500PowerSupply Up(this Gen1.Pfc6500PowerSupply source)
        {
            return new Pfc6500PowerSupply { DeviceHeader = source.DeviceHeader, Points = UpPoints(source.Points) };
        }

        public static Gen1.Pfc6500PowerSupply Down(this Pfc6500PowerSupply source)
        {
            return new Gen1.Pfc6500PowerSupply { DeviceHeader = source.DeviceHeader, Points = DownPoints(source.Points) };
        }

        public static Psn1000PowerSupply Up(this Gen1.Psn1000PowerSupply source)
        {
            return new Psn1000PowerSupply { DeviceHeader = source.DeviceHeader, Points = UpPoints(source.Points) };
        }

        public static Gen1.Psn1000PowerSupply Down(this Psn1000PowerSupply source)
        {
            return new Gen1.Psn1000PowerSupply { DeviceHeader = source.DeviceHeader, Points = DownPoints(source.Points) };
        }

        public static Drv50 Up(this Gen1.Drv50 source)
        {
            return new Drv50 { DeviceHeader = source.DeviceHeader, Points = UpPoints(source.Points) };
        }

        public static Gen1.Drv50 Down(this Drv50 source)
        {
            return new Gen1.Drv50 { DeviceHeader = source.DeviceHeader, Points = DownPoints(source.Points) };
        }

        public static Led16 Up(this Gen1.Led16 source)
        {
            return new Led16 { DeviceHeader = source.DeviceHeader, Points = UpPoints(source.Points) };
        }

        public static Gen1.Led16 Down(this Led16 source)
        {
            return new Gen1.Led16 { DeviceHeader = source.DeviceHeader, Points = DownPoints(source.Points) };
        }

        public static Rly5 Up(this Gen1.Rly5 source)
        {
            return new Rly5 { DeviceHeader = source.DeviceHeader, Points = UpPoints(source.Points) };
        }

        public static Gen1.Rly5 Down(this Rly5 source)
        {
            return new Gen1.Rly5 { DeviceHeader = source.DeviceHeader, Points = DownPoints(source.Points) };
        }

        /// <summary>
        /// The older point stores no address, sub-address or type: a point's address is its
        /// position on the device, counted from 1.
        /// </summary>
        private static PointData[] UpPoints(Gen1.PointData[] points)
        {
            // The index from Select gives the address: the point at index 0 gets address 1 and the
            // one at index 4 gets address 5. Every converted point gets sub-address 0 and type
            // Unused, since the older point holds neither.
            return points.Select((p, i) => new PointData
            {
                Name = p.Name,
                Address = (byte) (i + 1),
                SubAddress = 0,
                PointType = PadDevicePointType.Unused,
                Function = p.Function,
                Flags = p.Flags,
                ZoneAssignmentCount = p.ZoneAssignmentCount,
                ZoneAssignmentIndex = p.ZoneAssignmentIndex
            }).ToArray();
        }

        /// <summary>
        /// Address, sub-address and point type are dropped. Because the older layout derives a
        /// point's address from its place in the array, a newer array whose addresses do not run 1,
        /// 2, 3 in order loses that mapping here.
        /// </summary>
        private static Gen1.PointData[] DownPoints(PointData[] points)
        {
            return points.Select(p => new Gen1.PointData
            {
                Name = p.Name,
                Function = p.Function,
                Flags = p.Flags,
                ZoneAssignmentCount = p.ZoneAssignmentCount,
                ZoneAssignmentIndex = p.ZoneAssignmentIndex
            }).ToArray();
        }

        #endregion

        #region Dialers

        /// <summary>
        /// Table entries are converted one by one and keep their order; the line configurations are
        /// carried over unchanged.
        /// </summary>
        public static Dialer Up(this Gen1.Dialer source)
        {
            return new Dialer
            {
                DeviceHeader = source.DeviceHeader,
                DialerTables = source.DialerTables.Select(e => e.Up()).ToArray(),
                LineConfigurations = source.LineConfigurations
            };
        }

        public static Gen1.Dialer Down(this Dialer source)
        {
            return new Gen1.Dialer
            {
                DeviceHeader = source.DeviceHeader,
                DialerTables = source.DialerTables.Select(e => e.Down()).ToArray(),
                LineConfigurations = source.LineConfigurations
            };
        }

        /// <summary>
        /// The older entry marks itself in use with the IsActive bit of its event mask, where the
        /// newer one has a flag of its own; and it names one panel where the newer one holds a
        /// mask of panels.
        /// </summary>
        private static DialerTableEntry Up(this Gen1.DialerTableEntry source)
        {
            // Example: an older mask of IsActive plus other bits X gives Flags = AccountInUseFlag
            // and EventMask = X; a mask without IsActive gives Flags = 0 and the mask unchanged.
            // Clearing IsActive keeps that bit out of the newer mask, where the flag now carries
            // its meaning.
            return new DialerTableEntry
            {
                Flags = (source.EventMask & DialerTableEventMask.IsActive) != 0 ? DialerTableEntryFlags.AccountInUseFlag : 0,
                EventMask = source.EventMask & ~DialerTableEventMask.IsActive,
                PrimaryTarget = source.PrimaryTarget,
                SecondaryTarget = source.SecondaryTarget,
                PanelMask = ToPanelMask(source.PanelId)
            };
        }

        private static Gen1.DialerTableEntry Down(this DialerTableEntry source)
        {
            // Sets IsActive again only when AccountInUseFlag is set; any other bits of Flags are
            // not carried down. A mask naming panels 1 and 3 becomes PanelId 1.
            return new Gen1.DialerTableEntry
            {
                PanelId = ToPanelId(source.PanelMask),
                EventMask = source.EventMask | ((source.Flags & DialerTableEntryFlags.AccountInUseFlag) != 0 ? DialerTableEventMask.IsActive : 0),
                PrimaryTarget = source.PrimaryTarget,
                SecondaryTarget = source.SecondaryTarget
            };
        }

        public static IPDialer Up(this Gen1.IPDialer source)
        {
            // The entries past the older layout's five stay as Init makes them: not in use.
            var tables = Structure.NewArray<IPDialerTableEntry>(IPDialer.MaximumIPReportingTables);
            // The bound is the source array's length rather than the constant, so only the entries
            // the older record actually holds are converted, into the first slots of the new
            // array.
            for (int i = 0; i < source.IPDialerTables.Length; i++)
            {
                tables[i] = source.IPDialerTables[i].Up();
            }
            return new IPDialer
            {
                DeviceHeader = source.DeviceHeader,
                UdpProtocolPort = source.UdpProtocolPort,
                IPDialerTables = tables
            };
        }

        public static Gen1.IPDialer Down(this IPDialer source)
        {
            // Take keeps at most the first five entries, so entries six onward of the newer dialer
            // are lost on the way down, even when they are in use.
            return new Gen1.IPDialer
            {
                DeviceHeader = source.DeviceHeader,
                UdpProtocolPort = source.UdpProtocolPort,
                IPDialerTables = source.IPDialerTables.Take(Gen1IPReportingTableEntries).Select(e => e.Down()).ToArray()
            };
        }

        /// <summary>
        /// The older entry has no in-use flag: an entry counts as in use when it reports anything,
        /// and an entry not in use is written down reporting nothing.
        /// </summary>
        private static IPDialerTableEntry Up(this Gen1.IPDialerTableEntry source)
        {
            // Example: an older entry with EventMask 0 comes up not in use with Flags 0, and any
            // nonzero mask comes up in use. Each IP target is converted in order.
            return new IPDialerTableEntry
            {
                Flags = source.EventMask != 0 ? IPDialerTableEntryFlags.AccountInUseFlag : 0,
                EventMask = source.EventMask,
                IPDialerTargets = source.IPDialerTargets.Select(t => t.Up()).ToArray(),
                PanelMask = ToPanelMask(source.PanelId)
            };
        }

        private static Gen1.IPDialerTableEntry Down(this IPDialerTableEntry source)
        {
            // An entry whose in-use flag is clear is written with EventMask 0 even when it held a
            // mask, so after a later Up it comes back not in use with an empty mask.
            return new Gen1.IPDialerTableEntry
            {
                PanelId = ToPanelId(source.PanelMask),
                EventMask = (source.Flags & IPDialerTableEntryFlags.AccountInUseFlag) != 0 ? source.EventMask : 0,
                IPDialerTargets = source.IPDialerTargets.Select(t => t.Down()).ToArray()
            };
        }

        private static IPDialerTarget Up(this Gen1.IPDialerTarget source)
        {
            // The receiver's DHCP name has no place in the newer layout.
            return new IPDialerTarget
            {
                ReceiverNumber = source.ReceiverNumber,
                AccountPrefix = source.AccountPrefix,
                ReportingAccountId = source.ReportingAccountId,
                ReceiverStaticIP = source.ReceiverStaticIP,
                UdpPortNumber = source.UdpPortNumber,
                SupervisionInterval = source.SupervisionInterval,
                EncryptionKey = source.EncryptionKey,
                TargetProtocol = source.TargetProtocol,
                TargetFormat = source.TargetFormat,
                TargetEncryption = source.TargetEncryption,
                TargetDeliveryFlags = source.TargetDeliveryFlags,
                TargetFlags = source.TargetFlags
            };
        }

        private static Gen1.IPDialerTarget Down(this IPDialerTarget source)
        {
            // The DHCP name is always set to string.Empty here, whatever the source held, so a
            // name read from an older record is not restored after Up and then Down.
            return new Gen1.IPDialerTarget
            {
                ReceiverNumber = source.ReceiverNumber,
                AccountPrefix = source.AccountPrefix,
                ReportingAccountId = source.ReportingAccountId,
                ReceiverStaticIP = source.ReceiverStaticIP,
                ReceiverDhcpName = string.Empty,
                UdpPortNumber = source.UdpPortNumber,
                SupervisionInterval = source.SupervisionInterval,
                EncryptionKey = source.EncryptionKey,
                TargetProtocol = source.TargetProtocol,
                TargetFormat = source.TargetFormat,
                TargetEncryption = source.TargetEncryption,
                TargetDeliveryFlags = source.TargetDeliveryFlags,
                TargetFlags = source.TargetFlags
            };
        }

        /// <summary>
        /// Panel ids count from 1 and panel n is bit n - 1 of the mask; id 0 names no panel.
        /// </summary>
        private static ulong ToPanelMask(byte panelId)
        {
            // Example: id 1 gives 1UL << 0 = 1, id 3 gives 1UL << 2 = 4, and id 0 gives an empty
            // mask.
            return panelId == 0 ? 0 : 1UL << (panelId - 1);
        }

        /// <summary>
        /// The older entry names one panel: the lowest one in the mask, or 0 for none.
        /// </summary>
        private static byte ToPanelId(ulong panelMask)
        {
            // The scan runs from bit 0 upward, so the lowest set bit wins: mask 12 (bits 2 and 3)
            // stops at i = 2 and gives id 3. For any id from 1 to 64, ToPanelId(ToPanelMask(id))
            // gives the same id back.
            for (int i = 0; i < 64; i++)
            {
                if ((panelMask & (1UL << i)) != 0)
                {
                    return (byte) (i + 1);
                }
            }
            // Reached only when no bit is set, so an empty mask comes back as id 0, the same value
            // ToPanelMask turns into an empty mask.
            return 0;
        }

        #endregion
    }
}
