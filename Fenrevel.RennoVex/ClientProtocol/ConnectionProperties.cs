/*
 * Immutable result holders that the comms host builds from configuration responses and passes to
 * the request queue: local addressing with its routes, and the SIP routes of the audio
 * configuration.
 */
using Fenrevel.Core.App;
using Fenrevel.Licensing;
using Fenrevel.Network.Native;

namespace Fenrevel.RennoVex.ClientProtocol
{
    public sealed class RouteConfiguration
    {
        public RouteConfiguration(LocalAddressing addressing, RoutingInfo[] routes)
        {
            Addressing = addressing;
            Routes = routes;
        }

        public LocalAddressing Addressing { get; }

        public RoutingInfo[] Routes { get; }
    }

    public sealed class AudioRouteConfiguration
    {
        public AudioRouteConfiguration(Audio.SipInfo[] sipRoutes)
        {
            SipRoutes = sipRoutes;
        }

        public Audio.SipInfo[] SipRoutes { get; }
    }
}
