/*
 * Carries a network id and a cancel flag for a network fetch. Only holders of the extended
 * interface can set the flag, and Canceled() reports it. The loading, counter and fetch callbacks
 * accept progress and ignore it.
 */
using Fenrevel.Panel.Database;


namespace Fenrevel.RennoVex.Panels
{
    public sealed class NetworkFeedback : INetworkFeedbackExtended, INetworkFeedback
    {
        private readonly int _networkId;

        public NetworkFeedback(int networkId)
        {
            _networkId = networkId;
        }

        private bool IsCanceled { get; set; }

        /// <summary>
        /// Implemented explicitly, so Cancel is reachable only through an INetworkFeedbackExtended
        /// reference; once set, the flag is never cleared.
        /// </summary>
        void INetworkFeedbackExtended.Cancel()
        {
            this.IsCanceled = true;
        }

        public int Network()
        {
            return _networkId;
        }

        public bool Canceled()
        {
            return this.IsCanceled;
        }

        public void InitialFetch(bool retrieved)
        {
        }

        public void PanelCounter(int count)
        {
        }

        public void Loading(NetworkedPanelAddress address)
        {
        }

        public void DBFetch(NetworkedPanelAddress address, bool retrieved)
        {
        }
    }
}
