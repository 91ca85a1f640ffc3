/*
 * Queues database fetches for panels and runs at most four at a time. Add places a panel at the
 * back of the queue unless one with the same Uri is already waiting. Service is called repeatedly:
 * it drops finished fetches and starts queued ones through DbFetchInternal. _queue keeps arrival
 * order, _items finds waiting panels by Uri, and _started holds fetches still counted as running.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fenrevel.Panel.Tftp
{
    public interface ITftpSequencer
    {
        bool RunningTftp { get; }
        string Uri { get; set; }
        void DbFetchInternal(bool fullDb);
    }
    public class TftpSequencer
    {
        const int MaxSimultaneous = 4;

        class PanelItem : IComparable<PanelItem>
        {
            public ITftpSequencer Sequencer { get; set; }
            public bool FullDB { get; set; }

            public bool Equals(PanelItem other)
            {
                return (CompareTo(other) == 0);
            }

            /// <summary>
            /// Items match when their Uri strings are equal. Otherwise the order is the reverse of
            /// the invariant-culture comparison, and an argument that is not a PanelItem throws.
            /// </summary>
            int CompareTo(object oth)
            {
                var other = oth as PanelItem;
                if (other != null)
                {
                    if (other.Sequencer.Uri == Sequencer.Uri)
                    {
                        return 0;
                    }
                    if (string.Compare(other.Sequencer.Uri, Sequencer.Uri, System.StringComparison.InvariantCulture) > 0)
                    {
                        return 1;
                    }
                    return -1;
                }
                throw new ArgumentException("other is not a PanelItem");
            }
            int IComparable<PanelItem>.CompareTo(PanelItem other)
            {
                return CompareTo(other);
            }
        }
        readonly object _lock = new object();
        readonly List<PanelItem> _queue = new List<PanelItem>();
        readonly SortedList<PanelItem, int> _items = new SortedList<PanelItem, int>();
        readonly List<PanelItem> _started = new List<PanelItem>();

        public void Add(ITftpSequencer sequencer, bool fullDB)
        {
            lock (_lock)
            {
                var item = new PanelItem { Sequencer = sequencer, FullDB = fullDB };
                // A waiting panel is not queued twice; its FullDB is ORed instead. For example,
                // Add(a, false) followed by Add(a, true) leaves one waiting item with FullDB true.
                // FullDB plays no part in comparison, so changing it does not move the key.
                if (_items.ContainsKey(item))
                {
                    _items.Where(i => i.Key.Equals(item)).Select(i => i.Key).First().FullDB |= fullDB;
                    return;
                }
                _queue.Add(item);
                _items.Add(item, 0);
            }
        }

        public void Clear()
        {
            lock (_lock)
            {
                _started.Clear();
                _queue.Clear();
                _items.Clear();
            }
        }
        public void Service()
        {
            var sendto = new List<PanelItem>();

            lock (_lock)
            {
                // Only finished fetches at the front are dropped, and the loop stops at the first
                // one still running. Finished fetches behind it still count toward the limit of
                // four.
                while (_started.Count > 0)
                {
                    if (!_started.First().Sequencer.RunningTftp)
                    {
                        _started.RemoveAt(0);
                        continue;
                    }
                    break;
                }
                while (_started.Count < MaxSimultaneous && _queue.Count != 0)
                {
                    // A started panel leaves _items, so a later Add for the same Uri queues a
                    // fresh fetch.
                    if (_items.ContainsKey(_queue.First()))
                    {
                        _items.Remove(_queue.First());
                    }
                    _started.Add(_queue.First());
                    sendto.Add(_queue.First());
                    _queue.RemoveAt(0);
                }
            }

            // Fetches begin after the lock is released, so other threads can still call Add while
            // DbFetchInternal runs.
            foreach (var f in sendto)
            {
                f.Sequencer.DbFetchInternal(f.FullDB);
            }
        }
    }
}
