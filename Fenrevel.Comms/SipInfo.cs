/*
 * Plain data holder for a SIP route, name and IP address.
 */
namespace Fenrevel { namespace Audio
{
    using System.Runtime;
    using std;
    using a = hydrogen.audio;
    public class SipInfo
    {
        public string Route;

        public string Name;

        public string IPAddress;

    }
}}
