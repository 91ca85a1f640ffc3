// Stands in for the native audio client (hydrogen::audio::ClientAudio) that plays audio for a comms
// client. Its audio session runs from construction until Stop; the Service call after Stop reports
// that playing is done. Callbacks are made only from Service.
using System;
using System.Runtime.InteropServices;

namespace hydrogen.audio
{
    /// <summary>
    /// The callbacks an audio client can register; a zero function pointer removes one.
    /// </summary>
    internal enum AudioCallback
    {
        PercentDone,
        Message,
        PlayDone,
        MicTrouble,
    }

    internal unsafe struct ClientAudio
    {
        private IntPtr _session;

        internal static ClientAudio* @new(ulong size)
        {
            return (ClientAudio*)Marshal.AllocHGlobal((IntPtr)(long)size);
        }

        internal static ClientAudio* Construct(ClientAudio* memory, FenrevelClient.Client* client)
        {
            memory->_session = GCHandle.ToIntPtr(GCHandle.Alloc(new Session { Client = (IntPtr)client, Running = true }));
            return memory;
        }

        internal static void Destructor(ClientAudio* audio)
        {
            GCHandle.FromIntPtr(audio->_session).Free();
            audio->_session = IntPtr.Zero;
        }

        internal static void delete(ClientAudio* memory, ulong size)
        {
            Marshal.FreeHGlobal((IntPtr)memory);
        }

        private Session State => (Session)GCHandle.FromIntPtr(_session).Target;

        internal void SetCallback(AudioCallback kind, IntPtr function)
        {
            State.Callbacks[(int)kind] = function;
        }

        internal void Stop()
        {
            State.Running = false;
        }

        internal bool IsRunning()
        {
            return State.Running;
        }

        internal void Service()
        {
            var session = State;
            var playDone = session.Callbacks[(int)AudioCallback.PlayDone];
            if (!session.Running && !session.DoneReported && playDone != IntPtr.Zero)
            {
                session.DoneReported = true;
                ((delegate* unmanaged[Stdcall]<void>)playDone)();
            }
        }

        private sealed class Session
        {
            /// <summary>
            /// The comms client the audio belongs to.
            /// </summary>
            internal IntPtr Client;

            internal bool Running;

            internal bool DoneReported;

            internal readonly IntPtr[] Callbacks = new IntPtr[Enum.GetValues(typeof(AudioCallback)).Length];
        }
    }
}
