/*
 * Checks the command, object-type and signal-type tables read from the native layer. Each command
 * lists the object types it applies to: Silence and Drill go to the panel types, Enable goes to
 * device types, and the three BACnet commands each go to one fixed type. Each command also maps to
 * exactly one of the three native command enums. Unknown ids and types give null rather than
 * throwing.
 */
using System.Linq;
using Fenrevel.Network.Native;
using Fenrevel.RennoVex.ClientProtocol;
using Xunit;

namespace Fenrevel.Tests.Comms
{
    // SignalCategoryProperties holds a WPF Color, which Mono cannot load, so the category table is
    // left out here.
    public class TypeTableTests
    {
        [Fact]
        public void CommandsGoToTheTypesWhoseFlagsTakeThemAndTheBacnetOnesToFixedTypes()
        {
            // Sorting makes the comparison independent of the order the table lists its types in.
            ObjectType[] TypesOf(ObjectCommandId id) => ObjectCommandProperties.Get(id).ObjectTypes.OrderBy(t => t).ToArray();

            var panels = new[] { ObjectType.Panel, ObjectType.Cpi, ObjectType.PN2G, ObjectType.NCP, ObjectType.ExtinguishingController, ObjectType.ACS };
            var devices = new[] { ObjectType.MonitorControlModuleMonitor, ObjectType.MonitorControlModuleRelay, ObjectType.SupervisoryControlModule, ObjectType.Switch };
            Assert.Equal(panels, TypesOf(ObjectCommandId.Silence));
            Assert.Equal(panels, TypesOf(ObjectCommandId.Drill));
            Assert.Equal(devices, TypesOf(ObjectCommandId.Enable));
            Assert.Equal(new[] { ObjectType.BACnetServerHandler }, TypesOf(ObjectCommandId.Clear));
            Assert.Equal(new[] { ObjectType.BACnetDevice }, TypesOf(ObjectCommandId.RemoveNotify));
            Assert.Equal(new[] { ObjectType.MstpNetwork }, TypesOf(ObjectCommandId.DiscoverObjects));

            // All returns the ten commands in display order, numbered one to ten with no gaps.
            Assert.Equal(Enumerable.Range(1, 10), ObjectCommandProperties.All.Select(c => c.DisplayOrder));
            Assert.Null(ObjectCommandProperties.Get((ObjectCommandId)99));
        }

        [Fact]
        public void EveryCommandMapsToExactlyOneNativeKind()
        {
            foreach (var command in ObjectCommandProperties.All)
            {
                var kinds = new object[] { command.ToPointCommandEnum(), command.ToCommandEnum(), command.ToBacnetCommandEnum() };
                // Exactly one of the three conversions gives a value, and the other two give null.
                Assert.Single(kinds, k => k != null);
            }

            // Disable and Enable are one point command told apart by the off-normal flag.
            var disable = ObjectCommandProperties.Get(ObjectCommandId.Disable);
            var enable = ObjectCommandProperties.Get(ObjectCommandId.Enable);
            Assert.Equal((PointCommandEnum.Disable, true), (disable.ToPointCommandEnum().Value, disable.IsOffNormal));
            Assert.Equal((PointCommandEnum.Disable, false), (enable.ToPointCommandEnum().Value, enable.IsOffNormal));
        }

        [Fact]
        public void PropertiesAreReadFromTheNativeTablesAndUnknownValuesGiveNull()
        {
            var pn2g = ObjectTypeProperties.Get(ObjectType.PN2G);
            Assert.Equal((ObjectType.PN2G, "PN2G"), (pn2g.Type, pn2g.Name));
            Assert.True(pn2g.SupportedCommands.HasFlag(ObjectCommandType.SILENCE));
            Assert.Null(ObjectTypeProperties.Get((ObjectType)0x7F));
            // Size and At walk the type table by index, so every entry, MstpNetwork among them,
            // can be reached without knowing its enum value.
            Assert.Contains(ObjectType.MstpNetwork, Enumerable.Range(0, (int)ObjectTypeProperties.Size()).Select(i => ObjectTypeProperties.At((ulong)i).Type));

            var fire = SignalTypeProperties.Get(SignalType.Fire);
            Assert.Equal((SignalCategory.Alarm, "Fire", "Fire Restored"), (fire.Category, fire.Name(true), fire.Name(false)));
            Assert.Null(SignalTypeProperties.Get((SignalType)0x7F));
        }

        [Fact]
        public void SignalNamesAndAcknowledgementFollowTheTypeAndCategory()
        {
            var fire = SignalTypeProperties.Get(SignalType.Fire);
            // With all four flags set, the name gains the unreliable mark, the "(A)" marker and
            // the removal suffix. With all four clear, only the restored form is left.
            Assert.Equal("Unreliable Fire (A) - Removed from system", fire.Name(true, true, true, true));
            Assert.Equal("Fire Restored", fire.Name(false, false, false, false));
            Assert.False(fire.IsInternal());
            Assert.True(SignalTypeProperties.Get(SignalType.ClientTrouble).IsInternal());

            Assert.True(new[] { SignalCategory.Normal, SignalCategory.Alarm, SignalCategory.Supervisory, SignalCategory.Trouble }.All(c => c.CanAcknowledge()));
            // Only the four main categories can be acknowledged, and notifications cannot.
            Assert.DoesNotContain(new[] { SignalCategory.Ide, SignalCategory.Ui, SignalCategory.Ie, SignalCategory.Notification }, c => c.CanAcknowledge());
        }

        [Fact]
        public void ObjectTypesAreGroupedByTheirTopByte()
        {
            Assert.True(ObjectType.BACnetDevice.IsBacnet());
            // The groups overlap: BACnetServerHandler counts as a system and a server type but not
            // as a BACnet type, despite its name.
            Assert.False(ObjectType.BACnetServerHandler.IsBacnet());
            Assert.True(ObjectType.BACnetServerHandler.IsSystem());
            Assert.True(ObjectType.BACnetServerHandler.IsServer());
            Assert.False(ObjectType.App.IsServer());
            Assert.False(ObjectType.PN2G.IsSystem());
        }
    }
}
