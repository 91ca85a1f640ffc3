/*
 * Immutable recipient. ClientRecipientsResponse fills either the instance number or the IP address
 * and leaves the other null.
 */
namespace Fenrevel.Link.Core
{
    public sealed class ClientRecipient
    {
        public ClientRecipient(string instanceNumber, string ipAddress)
        {
            InstanceNumber = instanceNumber;
            IPAddress = ipAddress;
        }

        public string InstanceNumber { get; }
        public string IPAddress { get; }
    }
}
