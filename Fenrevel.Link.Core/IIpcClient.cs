/*
 * Client for inter-process messaging. Start begins it, and callers can then request client
 * recipients or the configuration map, or clear recipients. Results come back through the three
 * events rather than as return values.
 */
using System;
using System.Collections.Generic;

namespace Fenrevel.Link.Core
{
    public interface IIpcClient : IDisposable
    {
        event EventHandler RecipientsCleared;

        event EventHandler<ClientRecipientsResponse> ClientRecipientsReceived;

        event EventHandler<ConfigurationMapResponse> ConfigurationRequestReceived;

        void Start();

        void RequestClients();

        void ClearRecipients(IEnumerable<ClientRecipient> recipients);

        void RequestConfigurationMap();
    }
}
