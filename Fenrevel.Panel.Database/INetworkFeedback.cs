/*
 * Defines the states a panel database can be in, plus a callback interface that reports progress
 * while networked panel databases are fetched and lets the caller check for cancellation.
 */
namespace Fenrevel.Panel.Database
{
    public enum DBMode
    {
        Nonexistant,
        Inaccessible,
        Invalid,
        Valid,
        Unknown
    }

    public interface INetworkFeedback
    {
        int Network();
        void InitialFetch(bool retrieved);
        void PanelCounter(int count);
        bool Canceled();
        void Loading(NetworkedPanelAddress address);
        void DBFetch(NetworkedPanelAddress address, bool retrieved);
    }
}
