/*
 * Wraps one native hydrogen audio client behind a managed, disposable object and passes playback
 * progress and completion on to an AudioInterface implementation. Stop, IsRunning and Service act
 * on the native client only while m_Audio is non-null. Release destroys and deletes the native
 * client, then sets the pointer to null. Release and Service both use the monitor on this object,
 * so servicing never overlaps destruction.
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

    public partial class AudioComms
        : IDisposable
    {
        AudioInterface m_interface;

        ClientComms m_Client;

        /// <summary>
        /// Raw pointer to the native client; it is null after Release has run, and every member
        /// checks it before use.
        /// </summary>
        unsafe a.ClientAudio* m_Audio;

        PercentDone onPercentDone;

        Message onMessage;

        PlayDone onPlayDone;

        MicTrouble onMicTrouble;

        void OnPercentDone(double seconds, double totalSeconds)
        {
            m_interface.PercentDone(seconds, totalSeconds);
        }

        void OnPlayDone()
        {
            m_interface.PlayDone();
        }

        public unsafe void Stop()
        {
            if (m_Audio != null)
            {
                m_Audio->Stop();
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsRunning()
        {
            // Short-circuits on null, so a released object reports false instead of dereferencing
            // a freed pointer.
            return m_Audio != null && m_Audio->IsRunning();
        }

        unsafe void Release()
        {
            Dest();
            using (Lock guard = new Lock(this))
            {
                a.ClientAudio* audio = m_Audio;
                if (audio != null)
                {
                    a.ClientAudio.Destructor(audio);
                    // Destructor runs first and delete then frees the storage; both happen inside
                    // the lock, so Service can never see a half-destroyed client.
                    a.ClientAudio.delete(audio, 280ul);
                    // A second release or a later use finds no audio client.
                    m_Audio = null;
                }
            }
        }

        public unsafe void Service()
        {
            // TryEnter is used instead of a blocking lock: if Release or another caller holds the
            // monitor, this call returns at once and skips servicing this round.
            if (Monitor.TryEnter(this))
            {
                if (m_Audio != null)
                {
                    m_Audio->Service();
                }
                Monitor.Exit(this);
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAsAttribute(UnmanagedType.U1)] bool disposing)
        {
            // Both branches call Release, so finalisation and explicit disposal tear down the
            // native client the same way.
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

        unsafe delegate void Message(int status, basic_string* text);

        unsafe delegate void MicTrouble(basic_string* source, basic_string* text, [MarshalAs(UnmanagedType.U1)] bool trouble);

        delegate void PercentDone(double seconds, double totalSeconds);

        delegate void PlayDone();

    }
}}}
