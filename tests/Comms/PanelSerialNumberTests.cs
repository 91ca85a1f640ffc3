/*
 * Checks that the last seven characters of a panel serial, upper-cased, give its part number, and
 * that the part number gives its device type. For example "0042afc1000" gives AFC1000 and then
 * PN2G. An unknown part gives ObjectType.None and is not a panel, and a null part number also
 * gives None.
 */
using Fenrevel.Network.Native;
using Fenrevel.RennoVex.Panels;
using Xunit;

namespace Fenrevel.Tests.Comms
{
    public class PanelSerialNumberTests
    {
        [Fact]
        public void TheLastSevenCharactersNameThePartAndItsDeviceType()
        {
            Assert.Equal("AFC1000", PanelSerialNumber.GetPartNumber("0042afc1000"));
            Assert.Equal(ObjectType.PN2G, PanelSerialNumber.GetDeviceType("0042afc1000"));
            Assert.True(PanelSerialNumber.IsPanel("SN17IPA4000"));

            // A serial shorter than a part number is used whole.
            Assert.Equal(ObjectType.ExtinguishingController, PanelSerialNumber.GetDeviceType("arc100"));

            Assert.Equal(ObjectType.None, PanelSerialNumber.GetDeviceType("0042XYZ1000"));
            Assert.False(PanelSerialNumber.IsPanel("0042XYZ1000"));
            Assert.Equal(ObjectType.None, PanelSerialNumber.GetDeviceTypeByPartNumber(null));
        }
    }
}
