/*
 * Owns one native FenrevelClient.Client, which the constructor builds in native memory and Release
 * destroys. The signal update and delete callbacks convert native signals through Lib.fromNative
 * and pass them to the CommsInterface given at construction. Service and Release are serialised
 * through the monitor on this object via Lock, so the native client is never serviced while it is
 * being destroyed. After Dispose, native() returns null.
 */
namespace Fenrevel { namespace Network { namespace Native
{
    using System;
    using System.Runtime;
    using PP = FenrevelProtocol;
    using std;
    using System.Threading;
    using msclr;
    using Fenrevel.NativeCore;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using a = hydrogen.audio;

    public partial class ClientComms
        : IDisposable
    {
        CommsInterface m_interface;

        /// <summary>
        /// Null when allocation returned no memory, or after Release; native() hands this pointer
        /// out as is, so holders must not keep it past Dispose.
        /// </summary>
        unsafe FenrevelClient.Client* m_Client;

        SignalNotification onSignalUpdate;

        SignalNotification onSignalDelete;

        RoutedMessage onSignalResponse;

        RoutedMessage onCommandResponse;

        RoutedMessage onVersionResponse;

        RoutedMessage onRoutingState;

        RoutedMessage onConfigurationResponse;

        RoutedMessage onAudioConfigurationResponse;

        RoutedMessage onBlobResponse;

        RoutedMessage onMaintenanceResponse;

        RoutedMessage onInformation;

        RoutedMessage onMultipleInformation;

        RoutedMessage onObjectListResponse;

        RoutedMessage onDatabaseImportCommand;

        ClientInformationRequest onClientInformationRequest;

        SpecialBlobRequest onSpecialBlobRequest;

        unsafe void OnSignalUpdate(Fenrevel.Network.Signal* s)
        {
            m_interface.OnSignalUpdate(Lib.fromNative(s));
        }

        unsafe void OnSignalDelete(Fenrevel.Network.Signal* s)
        {
            m_interface.OnSignalDelete(Lib.fromNative(s));
        }

        public unsafe ClientComms(CommsInterface cinterface, [MarshalAs(UnmanagedType.U1)] bool demoMode, [MarshalAs(UnmanagedType.U1)] bool studioClient)
        {
            m_interface = cinterface;
            FenrevelClient.Client* memory = FenrevelClient.Client.@new(1672ul);
            FenrevelClient.Client* client = null;
            bool constructed = false;
            try
            {
                if (memory != null)
                {
                    client = FenrevelClient.Client.Construct(memory, demoMode, studioClient);
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    FenrevelClient.Client.delete(memory, 1672ul);
                }
            }
            m_Client = client;
            // Init is called after m_Client is assigned, whether or not allocation succeeded.
            Init();
        }

        unsafe void Release()
        {
            Dest();
            using (Lock guard = new Lock(this))
            {
                FenrevelClient.Client* client = m_Client;
                if (client != null)
                {
                    FenrevelClient.Client.Destructor(client);
                    // The same size, 1672, is passed here as to @new in the constructor and to
                    // delete in its failure path.
                    FenrevelClient.Client.delete(client, 1672ul);
                    // A second release or a later Service finds no client.
                    m_Client = null;
                }
            }
        }

        public unsafe FenrevelClient.Client* native()
        {
            return m_Client;
        }

        /// <summary>
        /// Serialised with Release through the monitor on this object; does nothing once the client
        /// is released.
        /// </summary>
        public unsafe void Service()
        {
            using (Lock guard = new Lock(this))
            {
                if (m_Client != null)
                {
                    m_Client->Service();
                }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAsAttribute(UnmanagedType.U1)] bool disposing)
        {
            // Both paths release the same way, so a finaliser or an explicit Dispose destroys the
            // client once and leaves m_Client null.
            if (disposing)
            {
                Release();
            }
            else
            {
                Release();
            }

        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe delegate bool SpecialBlobRequest(basic_string* path, vector_char_tag* data);

        unsafe delegate void SignalNotification(Fenrevel.Network.Signal* signal);

        unsafe delegate void ClientInformationRequest(basic_string* Name, basic_string* DatabaseRevision, basic_string* DatabaseServerClientUri, basic_string* DatabaseServerClientIP, map_int_int* LicenseObjectCount);

        /// <summary>
        /// Shape shared by all routed responses: an integer tid, the protocol message and its
        /// routing information, the last two as native pointers.
        /// </summary>
        unsafe delegate void RoutedMessage(int tid, PP.ProtocolMessage* message, PP.RoutingInfo* route);

    }
}}}
