using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Fenrevel.Panel.Database {
    /// <summary>
    /// Defines an address for a networked panel.
    /// </summary>
    public sealed class NetworkedPanelAddress {
        /// <summary>
        /// The index of the panel.
        /// </summary>
        public int PanelIndex {
            get;
            set;
        }

        /// <summary>
        /// The ip address (as a string) of the panel.
        /// </summary>
        /// <value>The ip address.</value>
        public string IpAddress {
            get;
            set;
        }
    }

    /// <summary>
    /// Encapsulates data about a BACNet building.  Each building may be a single panel or an array of panels.
    /// </summary>
    public sealed class BuildingData {
        /// <summary>
        /// Gets or sets the panels.
        /// </summary>
        /// <value>The panels.</value>
        public Panels.Configuration.PanelConfiguration[] Panels {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the addresses.
        /// </summary>
        /// <value>The addresses.</value>
        public NetworkedPanelAddress[] Addresses {
            get;
            set;
        }
    }

    /// <summary>
    /// Holds an array of BuildingData.
    /// </summary>
    public sealed class BuildingContainer {
        /// <summary>
        /// Gets or sets the buildings.
        /// </summary>
        public BuildingData[] Buildings {
            get;
            set;
        }
    }

    /// <summary>
    /// Gets the database status from the network.
    /// 
    /// This is a big part of identifying a panel on the network, though IP addressing has to happen first.
    /// </summary>
    public sealed class DBStatus {
        /// <summary>
        /// Gets or sets the mode.
        /// </summary>
        /// <value>The mode.</value>
        public DBMode DbMode {
            get; set;
        }

        /// <summary>
        /// Gets or sets the panel.
        /// </summary>
        /// <value>The panel.</value>
        public Panels.Configuration.PanelConfiguration Panel {
            get; set;
        }
    }


    /// <summary>
    /// Database fetcher.
    /// 
    /// This is actually a somewhat complex mechanism, running on a number of levels of asynchrony.  This comes about from the fact that a networked panel may have a very large number of
    /// subpanels, and so the expectation is that all of these results, both IP addresses and database owners, will be collated into a set of building objects.  A building object is naturally
    /// going to be singleton in the case a networked panel is just a local panel, or an array of values when a networked panel services a large number of panels (the buildings must be
    /// contiguous and in order, but not all of them are required to appear.)
    /// </summary>
    public sealed class DBFetcher : IDisposable {
        #region Constants
        /// <summary>
        /// The name we insert if a networked building isn't present.
        /// </summary>
        public const string NonNetworkedBuildingName = "Non-Networked Building";
        #endregion

        #region Instance Variables
        /// <summary>
        /// The threading semaphore.
        /// </summary>
        System.Threading.Semaphore _pool;
        /// <summary>
        /// The thread counter.
        /// </summary>
        int _threadCounter;
        /// <summary>
        /// The error counter.
        /// </summary>
        int _errorCounter;
        /// <summary>
        /// The lock.
        /// </summary>
        readonly object _lock = new object();
        #endregion

        #region IDisposable Support
        /// <summary>
        /// Releases all resources used by this 
        /// <see cref="DBFetcher"/> object.
        /// </summary>
        public void Dispose() {
            _pool?.Dispose();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets the database from the network.
        /// </summary>
        /// <returns>The database from network.</returns>
        /// <param name="networkFeedback">Network feedback.</param>
        /// <param name="password">Password.</param>
        /// <param name="address">Address.</param>
        public async Task<BuildingContainer> GetDBFromNetwork(Database.INetworkFeedback networkFeedback, string password, string address) {
            string hostAddress = string.IsNullOrEmpty(address) ? $"PENETWORK{networkFeedback.Network():D3}001" : address;
            var container = await GetNetworkedDBFromNetwork(password, hostAddress);
            networkFeedback.InitialFetch(container != null);
            if(container != null) {
                // Setup
                _pool = new System.Threading.Semaphore(0, 10);
                _threadCounter = 0;
                _errorCounter = 0;
                lock(_lock) {
                    // Here, do initial estimations and fill what we can
                    foreach(var building in container.Buildings) {
                        foreach (var panelAddress in building.Addresses) { 
                            var th = new System.Threading.Thread(() => {
                                FetchNetworkDB(building, networkFeedback, password, panelAddress);
                            });
                            th.Start();
                            _threadCounter++;
                        }
                    }
                    networkFeedback.PanelCounter(_threadCounter);
                }
                await Task.Delay(500);
                _pool.Release(10);
                while(_threadCounter != 0) {
                    await Task.Delay(500);
                }
                if(_errorCounter != 0) { container = null; }
            }
            return container;
        }

        /// <summary>
        /// Gets the database from a file internal to the program.
        /// </summary>
        /// <returns>The database from file system.</returns>
        /// <param name="name">Name.</param>
        public BuildingContainer GetDBFromFileSystem(string name) {
            lock(_lock) {
                try {
                    using(var fs = new System.IO.FileStream(name, System.IO.FileMode.Open)) {
                        return LoadBuildingDB("", fs);
                    }
                }
                catch { }
                return null;
            }
        }

        /// <summary>
        /// Gets the database status from the network.
        /// </summary>
        /// <returns>The database status from network.</returns>
        /// <param name="password">Password.</param>
        /// <param name="address">Address.</param>
        public static async Task<DBStatus> GetDBStatusFromNetwork(string password, string address) {
            string fileName = $"{password}_{password}.Fenrevel_cfg";
            try {
                var client = new Panel.Tftp.TftpClient(address, 69);
                MemoryStream stream = new MemoryStream();
                if(await client.Receive(fileName, stream)) {
                    // A file that is there but cannot be read has an unknown database.
                    Panels.Configuration.PanelConfiguration file = null;
                    try { file = LoadPanelDB(stream); } catch { }
                    return new DBStatus() {
                        DbMode = file == null ? DBMode.Unknown : DBMode.Valid,
                        Panel = file
                    };
                }
                else {
                    return new DBStatus() {
                        DbMode = DBMode.Inaccessible
                    };
                }
            }
            catch { }
            return new DBStatus() {
                DbMode = DBMode.Nonexistant
            };
        }

        /// <summary>
        /// Gets the single database from the network.
        /// 
        /// This method is used when we just want a single specific DB.
        /// </summary>
        /// <returns>The single DB from network.</returns>
        /// <param name="password">Password.</param>
        /// <param name="address">Address.</param>
        public static Panels.Configuration.PanelConfiguration GetSingleDBFromNetwork(string password, string address) {
            var task = GetSingleDBFromNetworkAsync(password, address);
            Task.WhenAll(task);
            return task.Result;
        }

        /// <summary>
        /// Gets the single database from the network.
        /// 
        /// This method is used when we just want a single specific DB.
        /// </summary>
        /// <returns>The single DB from network.</returns>
        /// <param name="password">Password.</param>
        /// <param name="address">Address.</param>
        public static async Task<Panels.Configuration.PanelConfiguration> GetSingleDBFromNetworkAsync(string password, string address) {
            string fileName = $"{password}_{password}.Fenrevel_cfg";
            try {
                var client = new Panel.Tftp.TftpClient(address, 69);
                MemoryStream stream = new MemoryStream();
                if(await client.Receive(fileName, stream)) {
                    return LoadPanelDB(stream);
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Gets the networked database from the network.
        /// 
        /// This methods gets a DB out of a panel that acts as a proxy for a bunch of DBs.  It connects or starts to connect to all the panels.  It collects as much
        /// data as possible before exiting no matter what, and sets a status flag if the operation was anything other than 100% successful.
        /// </summary>
        /// <returns>The networked DB from network.</returns>
        /// <param name="password">Password.</param>
        /// <param name="address">Address.</param>
        static async Task<BuildingContainer> GetNetworkedDBFromNetwork(string password, string address) {
            string fileName = $"{password}_{password}.Fenrevel_cfg";
            try {
                var client = new Panel.Tftp.TftpClient(address, 69);
                MemoryStream stream = new MemoryStream();
                if(await client.Receive(fileName, stream)) {
                    return LoadBuildingDB(address, stream);
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Registers a networked (child, but may be parent of yet another DB) DB with the main file (either if we got it from a file name, or the networked panel has its index already set.)
        /// 
        /// This function needs to be thread-safe.  One issue we have here is that networked DBs can be nested.  It is important therefore to ascertain whether the index we were given corresponds with a parent building
        /// or a child.  A child building will already have a PanelConfiguration associated with it, and if it does, we can't afford the time to start a new sequence of waiting for child districts to load.
        /// Normally, we'd just build the whole system and that would be that, but we don't know how big the child arrays are in many cases, so... it might look ugly.
        /// </summary>
        /// <param name="building">The data object that holds everything.</param>
        /// <param name="networkFeedback">Network feedback mechanism.</param>
        /// <param name="password">Password.</param>
        /// <param name="networkPanelAddress">Network panel address.</param>
        void FetchNetworkDB(BuildingData building, Database.INetworkFeedback networkFeedback, string password, NetworkedPanelAddress networkPanelAddress) {
            // Since the lock is around the fetch, this MUST be wrapped around the entire thread function!
            _pool.WaitOne();
            // From here...
            bool first = true;
            lock(building) {
                for(int i = 0; i < building.Panels.Length; i++) {
                    if(building.Panels[i] != null && building.Panels[i].GetStruct<Panels.Configuration.PanelFlash.SystemOptions>().PanelId == networkPanelAddress.PanelIndex) {
                        first = false;
                        break;
                    }
                }
            }
            if(first && !networkFeedback.Canceled()) { // To here is synchronized.
                string hostAddress;
                // Do the fetch
                if(string.IsNullOrEmpty(networkPanelAddress.IpAddress) || networkPanelAddress.IpAddress == "0.0.0.0") {
                    // No IP address?  Generate one from the other tables...
                    hostAddress = $"PENETWORK{networkFeedback.Network():D3}{networkPanelAddress.PanelIndex:D3}";
                }
                else {
                    hostAddress = networkPanelAddress.IpAddress;
                }
                networkFeedback.Loading(networkPanelAddress);
                var db = GetSingleDBFromNetwork(password, hostAddress);
                networkFeedback.DBFetch(networkPanelAddress, db != null);
                // Insert into the building container provided to us...this is the next part that needs to be locked.
                if(db != null) {
                    lock(building) {
                        for(int i = 0; i < building.Panels.Length; i++) {
                            if(db.GetStruct<Panels.Configuration.PanelFlash.SystemOptions>().PanelId == building.Addresses[i].PanelIndex) {
                                building.Panels[i] = db;
                                break;
                            }
                        }
                    }
                }
                else {
                    System.Threading.Interlocked.Increment(ref _errorCounter);
                }
            }
            // And this will sort itself out very quickly.
            _pool.Release(1);
            System.Threading.Interlocked.Decrement(ref _threadCounter);
        }

        /// <summary>
        /// Loads the building database, and parses it for whether it is/isn't a networked district.
        /// </summary>
        /// <returns>The building DB.</returns>
        /// <param name="address">Address.</param>
        /// <param name="db">Db.</param>
        static BuildingContainer LoadBuildingDB(string address, Stream db) {
            var file = new Panels.Configuration.PanelConfigurationFileReader().ReadFromStream(db);
            if(file != null) {
                var first = file.FirstOrDefault();
                if(first != null) {
                    var networking = first.GetStruct<Panels.Configuration.PanelFlash.NetworkDefinition>();
                    if(networking != null) {
                        return new BuildingContainer() {
                            Buildings = (from x in networking.Buildings where(x.Flags & Panels.Configuration.PanelFlash.NetworkBuildingFlags.NetworkBuildingInUse) != 0 select x)
                                        .Select((x, j) => new BuildingData() {
                                             Name = x.BuildingName,
                                             Addresses = (from y in networking.Panels.Select((y, i) => new { value = y, result = new NetworkedPanelAddress() {
                                                 PanelIndex = i + 1, IpAddress = new System.Net.IPAddress(y.LocalIPCopy).ToString()
                                             } }) where(y.value.Flags & Panels.Configuration.PanelFlash.NetworkPanelFlags.NetworkPanelInUse) != 0 && y.value.BuildingAssignment == (Array.IndexOf(networking.Buildings, x) + 1) select y.result).ToArray(),
                                             Panels = (from y in networking.Panels.Select((y, i) =>
                                                    new { value = y, result = file.FirstOrDefault(z => z.GetStruct<Panels.Configuration.PanelFlash.SystemOptions>().PanelId == i + 1) })
                                                       where(y.value.Flags & Panels.Configuration.PanelFlash.NetworkPanelFlags.NetworkPanelInUse) != 0 && y.value.BuildingAssignment == (Array.IndexOf(networking.Buildings, x) + 1) select y.result).ToArray()
                                         }).ToArray()
                        };
                    }
                    else {
                        return new BuildingContainer() {
                            Buildings = (new BuildingData[] {
                                new BuildingData() {
                                    Name = NonNetworkedBuildingName,
                                    Addresses = new NetworkedPanelAddress[] { new NetworkedPanelAddress() { PanelIndex = 0, IpAddress = address }},
                                    Panels = new Panels.Configuration.PanelConfiguration[] { first }
                                }
                            })
                        };
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Loads a single panel.
        /// </summary>
        /// <returns>The panel DB.</returns>
        /// <param name="db">Db.</param>
        static Panels.Configuration.PanelConfiguration LoadPanelDB(Stream db) {
            var file = new Panels.Configuration.PanelConfigurationFileReader().ReadFromStream(db);
            return file?.FirstOrDefault();
        }
        #endregion
    }
}
