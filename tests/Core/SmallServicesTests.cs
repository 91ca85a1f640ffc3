/*
 * Checks two small helpers. Local encryption round-trips a string without the plain text showing
 * in the encrypted form. Every listed interface address counts as local and loopback is not
 * listed, while IsLocal accepts loopback and rejects an outside address and null.
 */
using System.Linq;
using System.Net;
using Fenrevel.RennoVex.Core;
using Xunit;

namespace Fenrevel.Tests.Core
{
    public class SmallServicesTests
    {
        [Fact]
        public void LocalEncryptionRoundTripsAndHidesTheText()
        {
            var encrypted = LocalEncryption.Encrypt("secret password");

            Assert.DoesNotContain("secret", encrypted);
            Assert.Equal("secret password", LocalEncryption.Decrypt(encrypted));
        }

        [Fact]
        public void InterfacesListThisMachinesAddressesWhichAreLocal()
        {
            var addresses = NetworkInterfaces.GetInterfaces();

            Assert.All(addresses, a => Assert.True(IPAddress.Parse(a).IsLocal()));
            Assert.DoesNotContain("127.0.0.1", addresses);
            Assert.True(IPAddress.Loopback.IsLocal());
            Assert.False(IPAddress.Parse("192.0.2.1").IsLocal());
            Assert.False(((IPAddress)null).IsLocal());
        }
    }
}
