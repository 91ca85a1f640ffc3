/*
 * Checks that a licence server with no licence refuses every step. No licence is held, sign-in and
 * registration return something other than Success, no licences are listed, and an offline code is
 * rejected. LicenseUpdated never fires, and the tracked panel-connection count stays at zero; its
 * CountChanged handler fails the test if it is ever raised.
 */
using System.Threading.Tasks;
using Fenrevel.Licensing;
using Fenrevel.RennoVex.Core.Licensing;
using Xunit;

namespace Fenrevel.Tests.Core
{
    public class LicenseServerTests
    {
        [Fact]
        public async Task WithoutALicenceEveryStepIsRefusedAndNoConnectionIsCounted()
        {
            using (var server = new LicenseServer(LicensedProducts.IntelliViewLink))
            using (var connections = new TrackedConnectionCount<IntelliViewLinkFeatures>(server, IntelliViewLinkFeatures.PanelConnections))
            {
                var updates = 0;
                server.LicenseUpdated += (s, l) => updates++;
                connections.CountChanged += (s, f) => Assert.Fail("no licence, no change");

                Assert.False(server.RequestLicense().HasLicense);
                Assert.NotEqual(CommunicationResult.Success, await server.SignInAsync("user", "password"));
                Assert.Empty(await server.RequestAvailableLicensesAsync());
                Assert.NotEqual(CommunicationResult.Success, await server.RegisterAsync("asset", "licence", "customer", "1.0"));
                Assert.False(server.ValidateOffline("CODE-1234"));
                Assert.Equal(0, updates);
                Assert.Equal(0, connections.Count);
            }
        }
    }
}
