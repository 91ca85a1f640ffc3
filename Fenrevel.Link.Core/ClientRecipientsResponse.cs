/*
 * When constructed, parses the recipient elements of a response XML document into ClientRecipient
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Fenrevel.Link.Core
{
    public sealed class ClientRecipientsResponse
    {
        public ClientRecipientsResponse(XDocument responseXml) => Clients = GetClients(responseXml);

        public IReadOnlyCollection<ClientRecipient> Clients { get; }

        private static IReadOnlyCollection<ClientRecipient> GetClients(XDocument responseXml)
        {
            List<ClientRecipient> clients = new List<ClientRecipient>();
            // Recipient elements at any depth in the document are included.
            List<XElement> elements = responseXml.Descendants("recipient").ToList();
        
        // An element with both a non-empty instance and a non-empty address yields two recipients.
        // All instance recipients come first, then all address recipients, each group in document
        // order. For example, an element with instance "2" and address "x" gives (2, null),
        // followed later by (null, "x").
        var addressRecipients = elements.Where(r => !String.IsNullOrEmpty(r.Attribute("address")?.Value))
                                        .Select(r => new ClientRecipient(null, r.Attribute("address")?.Value));
            var instanceRecipients = elements.Where(r => !String.IsNullOrEmpty(r.Attribute("instance")?.Value))
                                             .Select(r => new ClientRecipient(r.Attribute("instance")?.Value, null));
            clients.AddRange(instanceRecipients);
            clients.AddRange(addressRecipients);
            return clients;
        }
    }
}
