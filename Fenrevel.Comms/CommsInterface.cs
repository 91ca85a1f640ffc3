namespace Fenrevel { namespace Network { namespace Native
{
    using System.Collections.Generic;
    /// <summary>
    /// Receives what the native client reports, from within ClientComms.Service. tid is the
    /// transaction id of the request answered; uint.MaxValue marks a message that answers none.
    /// </summary>
    public interface CommsInterface
    {
        void OnRoutingState(uint tid, RoutingState state, string source);

        void OnSignalUpdate(Signal s);

        void OnSignalDelete(Signal s);

        void OnDatabaseImportCommand(string source);

        /// <summary>
        /// Fills in the client's information; the native client answers with what is left in data.
        /// </summary>
        void OnClientInformationRequest(ClientInformation data);

        /// <summary>
        /// Appends the file at a special blob path to data; false when there is none.
        /// </summary>
        bool OnSpecialBlobRequest(string path, List<byte> data);

        void OnConfigurationResponse(uint tid);

        void OnAudioConfigurationResponse(uint tid);

        void OnCommandResponse(uint tid, CommandResponse response);

        void OnAddRemoveNotifyDone(uint tid, bool success);

        void OnChangeInformationDone(uint tid, bool success);

        void OnVersionInfo(uint tid, VersionInfo version);

        void OnBlobResponse(uint tid, bool success, byte[] data);

        /// <summary>
        /// data is null when the device has no such object.
        /// </summary>
        void OnInformation(uint tid, Information data, string sourceRoute);

        void OnMultipleInformation(uint tid, MultipleInformation data, string sourceRoute);

        void OnClientInformation(uint tid, ClientInformation data);

        void OnObjectListData(uint tid, ObjectListData data);

        void OnConfigurationResponse(uint tid, LocalAddressing addressing, RoutingInfo[] routes);

        void OnAudioConfigurationResponse(uint tid, Audio.SipInfo[] sipRoutes);

        void OnMaintenanceResponse(uint tid, MaintenanceResponseEnum response);

        void OnSignalResponse(SignalResponseEnum response, SignalResponseScopeEnum scope, string source);
    }
}}}
