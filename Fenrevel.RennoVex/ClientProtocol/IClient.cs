/*
 * Contract for a disposable client that raises events for connection, received device properties,
 * configuration import requests and signal changes, and exposes its Uri, Port and Name. Callers
 * give it properties, a custom file provider and an auditor, connect it to endpoints and servers,
 * and then send asynchronous requests, each of whose results comes back wrapped in a Response<T>.
 * Signals are added, removed and acknowledged through synchronous methods, and Lock takes an
 * Action from the caller.
 */
using Fenrevel.Network.Native;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Fenrevel.RennoVex.ClientProtocol
{
    public interface IClient : IDisposable
    {
        event EventHandler Connected;
        event EventHandler<DeviceProperties> DevicePropertiesReceived;
        event EventHandler<ObjectUri> ConfigurationImportRequested;
        event EventHandler<SignalEventArgs> SignalChanged;

        ObjectUri Uri { get; }
        int Port { get; }
        string Name { get; }

        void SetProperties(IClientProperties properties);
        /// <summary>
        /// filePaths is a params array, so any number of paths, including none, may follow the
        /// provider.
        /// </summary>
        void SetCustomFileProvider(ICustomFileProvider fileProvider, params string[] filePaths);
        void SetAuditor(IClientAuditor auditor);
        /// <summary>
        /// Takes the starting endpoints and server configurations together; AddConnectionAsync adds
        /// a single endpoint on its own.
        /// </summary>
        Task ConnectAsync(IEnumerable<ObjectUriEndPoint> connections, IEnumerable<ObjectConfiguration> servers);
        Task AddConnectionAsync(ObjectUriEndPoint endPoint);
        Task<Response<RouteConfiguration>> GetLocalConfigurationAsync();
        Task<Response<object>> GetInformationAsync(ObjectUri uri);
        Task<Response<MultipleInformation>> GetInformationMultipleAsync(ObjectUri uri);
        Task<Response<VersionInfo>> GetVersionAsync(ObjectUri uri);
        Task<Response<byte[]>> GetFileAsync(ObjectUri uri, string relativeFilePath);
        Task<Response<ObjectListData>> GetChildrenDevicesAsync(ObjectUri uri);
        Task<Response<CommandResponse>> ConfigureDeviceAsync(ObjectConfiguration configuration);
        Task<Response<MultipleInformation>> ConfigureDevicesAsync(ObjectUri uri, MultipleInformation information);
        Task<Response<CommandResponse>> RemoveDeviceAsync(ObjectUri uri);
        Task<Response<CommandResponse>> SendCommandAsync(ObjectUri uri, ObjectCommandId command);
        Task<Response<CommandResponse>> SendDatabaseImportRequestAsync(ObjectUri uri);
        /// <summary>
        /// The acknowledgement names the signal by its type, time and id, along with the target
        /// uri.
        /// </summary>
        Task<Response<CommandResponse>> SendAckAsync(ObjectUri uri, SignalType signalType, DateTime time, string signalId);
        void AddSignal(SignalType type, string description, string id, bool isOffnormal);
        /// <summary>
        /// Unlike AddSignal, which takes an id and no uri, a demo signal takes a uri and no id.
        /// </summary>
        void AddDemoSignal(ObjectUri uri, SignalType type, string description, bool isOffnormal);
        void RemoveSignal(ObjectUri uri, SignalType type, string id);
        void ClearDemoSignals();
        void AcknowledgeSignal(ObjectUri uri, SignalType type, string id);
        void Lock(Action action);
    }
}
