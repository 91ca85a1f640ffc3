/*
 * Plain data holder for a destination's IP address, preamble, security code and trailer strings,
 * with no behaviour.
 */
namespace Fenrevel { namespace Network { namespace Native
{
    using System.Runtime;
    using PP = FenrevelProtocol;
    using std;
    public class DestinationInfo
    {
        public string IPAddress;

        public string Preamble;

        public string SecurityCode;

        public string Trailer;
    }
}}}
