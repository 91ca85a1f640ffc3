using System;
using System.Threading;
using Fenrevel.RennoVex.Core;
using Xunit;

namespace Fenrevel.Tests.Core
{
    public class AppInstanceTests
    {
        // Mono's IPC channel cannot be registered with security, which AcceptMessages and the
        // second launch's client ask for, so only the single-instance rule runs here.
        [Fact]
        public void OnlyTheFirstLaunchTakesTheInstance()
        {
            var name = "Test" + Guid.NewGuid().ToString("N");
            Assert.True(AppInstance.Take(name));
            try
            {
                var secondLaunch = true;
                var second = new Thread(() => secondLaunch = AppInstance.Take(name));
                second.Start();
                second.Join();
                Assert.False(secondLaunch);
                Assert.False(AppInstance.Take(name, "-noopen"));
            }
            finally
            {
                AppInstance.Release();
            }
        }
    }
}
