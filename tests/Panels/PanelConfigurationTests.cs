/*
 * Exercises the panel configuration file format and the queries over its records. Panels are built
 * from flash records by the Panel, Options, Device, Points and Target helpers, written with the
 * shared Write helper, read back with PanelConfigurationFileReader and compared byte for byte, so
 * every serialized field is checked at once. Other tests check that firmware names map to panel
 * models and their limits, and that integers serialize as their little-endian bits. They also
 * check that a panel block cut short inside a record list raises EndOfStreamException within a
 * time limit, and that lookups find records by type and users by building.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fenrevel.Panels.Configuration;
using Fenrevel.Panels.Configuration.PanelFlash;
using Xunit;
using static Fenrevel.Tests.PanelFiles;

namespace Fenrevel.Tests.Panels
{
    public class PanelConfigurationTests
    {
        /// <summary>
        /// Firmware name of an older-generation panel, paired with Gen2Application so one file can
        /// hold a panel of each generation.
        /// </summary>
        const string Gen1Application = "PFC6075 V.5.2";

        [Fact]
        public void PanelsOfBothGenerationsWrittenToOneFileReadBackWithTheSameRecords()
        {
            var gen2 = Panel(Gen2Application, true);
            var gen1 = Panel(Gen1Application, false);
            // Panels are written newer first; the read-back assertions below index them in this
            // order.
            var bytes = Write(gen2, gen1);
            // Measured before the loop renames gen1's firmware, so this is gen1's size in the
            // older layout; the final assertion compares it with the size after renaming.
            var gen1Length = Write(gen1).Length;

            var file = new PanelConfigurationFileReader().ReadFromStream(new MemoryStream(bytes));

            // The generation comes back per panel, in the order the panels were written.
            Assert.Equal(new[] { true, false }, file.Select(p => p.IsGen2));
            // Writing what was read must reproduce the file exactly, so the reader keeps
            // everything the writer put out.
            Assert.Equal(bytes, Write(file.ToArray()));
            for (int i = 0; i < 2; i++)
            {
                var written = new[] { gen2, gen1 }[i];
                // Each panel keeps the same record types in the same order.
                Assert.Equal(written.Select(r => r.GetType()), file[i].Select(r => r.GetType()));
                // Written again in the newer layout, every field compares, including those the
                // older layout lacks and that its records get back when brought up (point addresses
                // from their positions, dialer in-use flags and panel masks, 64 IP dialer entries).
                written.GetStruct<SoftwareAndVersion>().ApplicationName = Gen2Application;
                file[i].GetStruct<SoftwareAndVersion>().ApplicationName = Gen2Application;
                // Bytes are compared rather than objects, so a field that differs anywhere in a
                // record fails the test.
                Assert.Equal(Write(written), Write(file[i]));
            }
            // The older panel went out in the older, shorter layout.
            Assert.True(gen1Length < Write(gen1).Length);
        }

        /// <summary>
        /// Each row gives a firmware name, the expected model, its generation, its P-Link device
        /// limit and the firmware version needed for networking, where -1 marks a model kept out of
        /// networks.
        /// </summary>
        [Theory]
        [InlineData(Gen2Application, PanelModelId.Pfc4064, true, 64, 6.0)]
        [InlineData(Gen1Application, PanelModelId.Pfc6075, false, 64, -1)]
        [InlineData("PFC6500 V.4.0", PanelModelId.Pfc6500, false, 128, -1)]
        [InlineData("AFC1000 V.7.2", PanelModelId.Afc1000, true, 64, 7.0)]
        [InlineData("AFC50 V.7.0", PanelModelId.Afc50, true, 32, 7.0)]
        public void ModelsAreFoundByFirmwareNameAndFollowTheirRules(string application, PanelModelId id, bool gen2, int devices, double networkVersion)
        {
            // The lookup gets the whole application string, version suffix included.
            var model = PanelModels.Get(application);

            Assert.Equal(id, model.ModelId);
            Assert.Equal(gen2, model.IsGen2());
            // For example, "AFC50 V.7.0" allows 32 devices where the other rows allow 64 or 128.
            Assert.Equal(devices, model.MaximumAllowablePLinkDevices());
            // A model kept out of networks needs a version no firmware has.
            Assert.Equal(networkVersion < 0 ? decimal.MaxValue : (decimal) networkVersion, model.RequiredFirmwareVersionForNetwork());
        }

        [Fact]
        public void AnUnknownFirmwareNameHasNoModel()
        {
            // Neither an unrecognized prefix nor an empty string gives a model; both return null.
            Assert.Null(PanelModels.Get("XYZ100 V.1.0"));
            Assert.Null(PanelModels.Get(string.Empty));
        }

        [Fact]
        public void SignedValuesAreWrittenAsTheirBitsAndAnErasedFlagsWordReadsBack()
        {
            var stream = new MemoryStream();
            // The declared type sets the width: int gives four bytes and short two, least
            // significant byte first, so -2 comes out as FE FF FF FF and then FE FF.
            Structure.SerializeInt(stream, -2, typeof(int));
            Structure.SerializeInt(stream, (short) -2, typeof(short));
            Assert.Equal(new byte[] { 0xFE, 0xFF, 0xFF, 0xFF, 0xFE, 0xFF }, stream.ToArray());
            // Four 0xFF bytes, as an erased flags word reads, come back through uint as the enum
            // value with all 32 bits set.
            Assert.Equal((Fib1000Flags) 0xFFFFFFFF, Structure.DeserializeInt<Fib1000Flags>(new MemoryStream(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF }), typeof(uint)));
        }

        [Fact]
        public void APanelThatEndsInsideARecordListIsAnError()
        {
            // Three ZoneData entries: a record whose last field is a list of structures.
            var zone = new Zone { Header = Header(FlashDataType.Zone), ZoneData = Enumerable.Range(0, 3).Select(i => new ZoneData { Name = "Zone " + i }).ToArray() };
            // Twenty ushorts: a record whose last field is a list of plain values.
            var pool = new ZoneAssignmentPool { Header = Header(FlashDataType.ZoneAssignmentPool), ZonePools = new ushort[20] };
            foreach (var record in new IFlashRecord[] { zone, pool })
            {
                // The panel's block ends ten bytes into its last record's list.
                var panel = Write(new PanelConfiguration(new IFlashRecord[] { Software(Gen2Application), record }));
                // The test treats the first four bytes as the panel block's length; taking 10 off
                // puts the block's end inside the last record's list.
                var length = System.BitConverter.ToUInt32(panel, 0) - 10;
                // The truncated file is the reduced length followed by only that many bytes of the
                // original, so the stream ends where the shortened block says it does.
                var truncated = System.BitConverter.GetBytes(length).Concat(panel.Skip(4).Take((int) length)).ToArray();
                // The read runs on a worker task and is waited on for five seconds, so a reader
                // that loops on the short stream fails the test instead of hanging it. Wait wraps
                // the reader's exception in AggregateException.
                var read = System.Threading.Tasks.Task.Run(() => new PanelConfigurationFileReader().ReadFromStream(new MemoryStream(truncated)));
                var error = Assert.Throws<System.AggregateException>(() => read.Wait(5000));
                Assert.IsType<EndOfStreamException>(error.InnerException);
            }
        }

        [Fact]
        public void QueriesFindRecordsByTypeAndUsersByTheirBuilding()
        {
            // Two keypads let GetStruct, which returns the first match, be told apart from
            // GetStructList, which returns all matches in order.
            var first = new Keypad { DeviceHeader = Device(FlashDataType.Keypad, PLinkDeviceType.LcdAnnunciator4X40, "Keypad 1") };
            var second = new Keypad { DeviceHeader = Device(FlashDataType.Keypad, PLinkDeviceType.LcdAnnunciator4X40, "Keypad 2") };
            var users = Users("alice", "bob", "carol");
            var access = new UserBuildingAccess();
            access.Init();
            // This panel is in building 3 (index 2): alice has it, bob has building 2 only and carol
            // building 11 only.
            access.BuildingMaps[0].BuildingAssignments[0] = 0x04;
            // Each building map is a bit map, bit k of byte j standing for building 8j+k+1: 0x04
            // in byte 0 is building 3, 0x02 is building 2 and 0x04 in byte 1 is building 11.
            access.BuildingMaps[1].BuildingAssignments[0] = 0x02;
            access.BuildingMaps[2].BuildingAssignments[1] = 0x04;
            var network = new NetworkDefinition { Header = Header(FlashDataType.NetworkDefinition) };
            network.Init();
            // Options(true) sets PanelId 2, and network entry index 1 is that panel; building 3
            // matches bit 0x04 of byte 0, which only alice's map has.
            network.Panels[1].BuildingAssignment = 3;

            var networked = new PanelConfiguration(new IFlashRecord[] { Software(Gen2Application), Options(true), first, users, access, second, network });
            // This panel has neither SystemOptions nor a NetworkDefinition, so nothing limits its
            // users by building.
            var alone = new PanelConfiguration(new IFlashRecord[] { Software(Gen2Application), users, access });

            Assert.Same(first, networked.GetStruct<Keypad>());
            Assert.Equal(new[] { first, second }, networked.GetStructList<Keypad>());
            // A type with no record gives null rather than throwing.
            Assert.Null(networked.GetStruct<Dialer>());
            Assert.Equal(new[] { "alice" }, networked.AllowedUsers.Select(u => u.Username));
            // Without a network definition every profile is allowed.
            Assert.Equal(UserProfiles.MaximumUserProfiles, alone.AllowedUsers.Count);
        }

        /// <summary>
        /// A panel with records of each kind the serializer treats differently: converted between
        /// layouts or not, fixed size or sized by the header. Fields only the newer layout has are
        /// set on a newer panel and left as the older layout implies on an older one.
        /// </summary>
        static PanelConfiguration Panel(string application, bool gen2)
        {
            // Older panels get the default low-temperature sensitivity and no activation delay,
            // the values the older layout implies, so the round trip compares equal.
            var zone = new Zone
            {
                Header = Header(FlashDataType.Zone),
                ZoneData = Enumerable.Range(1, 3).Select(i => new ZoneData
                {
                    Name = "Zone " + i,
                    ZoneStyle = ZoneStyle.Alarm,
                    Flags = ZoneFlags.Silenceable,
                    AutoSilenceTimer = 300,
                    RestoreDelayTimer = 10,
                    LowTempHeatSensitivity = gen2 ? (byte) 0x30 : ZoneData.DefaultLowTempSensitivity,
                    ActivationDelayTimer = (ushort) (gen2 ? 15 : 0),
                    OutputPattern = ZoneOutputPattern.Ansi
                }).ToArray()
            };
            // Five points on the loop; the power supply is filled to the older model's maximum
            // point count.
            var loop = new SlcLoop { DeviceHeader = Device(FlashDataType.SlcLoop, PLinkDeviceType.SlcLoop, "Loop 1"), Points = Points(5, gen2) };
            var supply = new PowerSupply { DeviceHeader = Device(FlashDataType.PowerSupply, PLinkDeviceType.PwrSupply, "Supply"), Points = Points(PowerSupply.MaximumPfc6075PowerSupplyPoints, gen2) };

            var dialer = new Dialer();
            // Init fills DialerTables before the loop below gives every entry, used or not,
            // initialized primary and secondary targets.
            dialer.Init();
            dialer.DeviceHeader = Device(FlashDataType.Dialer, PLinkDeviceType.FenrevelDact, "Dialer");
            foreach (var entry in dialer.DialerTables)
            {
                entry.PrimaryTarget = Target();
                entry.SecondaryTarget = Target();
            }
            // Only entry 0 is marked in use, with event and panel masks set, so the fields the
            // older layout rebuilds have values to compare.
            dialer.DialerTables[0].Flags = DialerTableEntryFlags.AccountInUseFlag;
            dialer.DialerTables[0].EventMask = DialerTableEventMask.ReportAlarms | DialerTableEventMask.ReportTroubles;
            dialer.DialerTables[0].PanelMask = 1UL << 1;
            dialer.DialerTables[0].PrimaryTarget.PhoneNumber = "5551234";

            var ipDialer = new IPDialer();
            ipDialer.Init();
            ipDialer.DeviceHeader = Device(FlashDataType.IPDialer, PLinkDeviceType.IPDialer, "IP Dialer");
            ipDialer.UdpProtocolPort = 9000;
            // The in-use IP dialer entry is index 1, not 0, so an entry away from the first slot
            // also round-trips.
            ipDialer.IPDialerTables[1].Flags = IPDialerTableEntryFlags.AccountInUseFlag;
            ipDialer.IPDialerTables[1].EventMask = IPDialerTableEntryEventMask.ReportSupervisories;
            ipDialer.IPDialerTables[1].PanelMask = 1UL << 2;
            ipDialer.IPDialerTables[1].IPDialerTargets[0].ReportingAccountId = "1234";
            ipDialer.IPDialerTables[1].IPDialerTargets[0].ReceiverStaticIP = 0x0100007F;

            // SystemOptions comes before SoftwareAndVersion, so it goes out and comes back in the
            // newer layout whatever the model.
            return new PanelConfiguration(new IFlashRecord[]
            {
                Options(gen2),
                Software(application),
                new JobDetails { Header = Header(FlashDataType.JobDetails), Details = new byte[] { 1, 2, 3, 4, 5 } },
                zone,
                new Keypad { DeviceHeader = Device(FlashDataType.Keypad, PLinkDeviceType.LcdAnnunciator4X40, "Keypad") },
                loop,
                supply,
                dialer,
                ipDialer
            });
        }

        static SystemOptions Options(bool gen2)
        {
            // Init runs first so that fields not set below keep its defaults on both generations.
            var options = new SystemOptions();
            options.Init();
            options.Header = Header(FlashDataType.SystemOptions);
            options.PanelName = "Lobby";
            options.AcReportDelay = 120;
            options.HolidaySchedules[0].Month = 12;
            options.HolidaySchedules[0].DayOfMonth = 25;
            options.NightStart = new TimeOfDay { Hour = 22, Minute = 30 };
            options.NightEnd = new TimeOfDay { Hour = 6 };
            options.AutoTestTime = new TimeOfDay { Hour = 3, Minute = 15 };
            options.DstStartDate = new DstDate { Month = 3, SundayOfDst = 2 };
            options.DstEndDate = new DstDate { Month = 11, SundayOfDst = 1 };
            options.SystemIdleMessage = "Normal";
            // The SNTP server, panel id and database version are set only for newer panels; older
            // ones get empty or zero.
            options.SntpServerOne = gen2 ? "time.example" : string.Empty;
            options.PanelId = (byte) (gen2 ? 2 : 0);
            options.DatabaseVersion = (ushort) (gen2 ? 7 : 0);
            // ReservedBytes is given its declared size so the written record has a full-length
            // array.
            options.ReservedBytes = new ushort[SystemOptions.ReservedSize];
            return options;
        }

        /// <summary>
        /// Every device in these tests has P-Link address 1.
        /// </summary>
        static PDeviceFlashHeader Device(FlashDataType type, PLinkDeviceType deviceType, string name) =>
            new PDeviceFlashHeader { Header = Header(type), Name = name, DeviceType = deviceType, Address = 1 };

        /// <summary>
        /// Point addresses run 1 to count, matching their positions, which the older layout relies
        /// on; each point takes one zone assignment at index i.
        /// </summary>
        static PointData[] Points(int count, bool gen2) =>
            Enumerable.Range(0, count).Select(i => new PointData
            {
                Name = "Point " + (i + 1),
                Address = (byte) (i + 1),
                PointType = gen2 ? PadDevicePointType.Pad100Pd : PadDevicePointType.Unused,
                Function = PadDevicePointFunction.AddressableDetectorPhoto,
                Flags = PointDataFlags.AlarmVerification,
                ZoneAssignmentCount = 1,
                ZoneAssignmentIndex = (ushort) i
            }).ToArray();

        /// <summary>
        /// A DialerTarget with Init's defaults, one per target slot.
        /// </summary>
        static DialerTarget Target()
        {
            var target = new DialerTarget();
            target.Init();
            return target;
        }
    }
}
