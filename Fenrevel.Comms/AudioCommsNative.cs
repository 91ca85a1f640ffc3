/*
 * Wraps a native audio client tied to a ClientComms. The constructor allocates and builds the
 * client on the native heap. Init then registers managed delegates as its callbacks, and Dest
 * clears every callback slot again. The callbacks forward to the AudioInterface given at
 * construction, converting native strings on the way. Init and Dest both do nothing while m_Audio
 * is null, which is the case when allocation returned null.
 */
namespace Fenrevel { namespace Network { namespace Native
{
    using System;
    using System.Runtime.InteropServices;
    using std;
    using a = hydrogen.audio;

    public partial class AudioComms
    {
        /// <summary>
        /// The native audio client works for the given comms client. As with ClientComms, a failed
        /// construction frees the raw 280-byte allocation, and m_Audio stays null when allocation
        /// fails.
        /// </summary>
        public unsafe AudioComms(AudioInterface ainterface, ClientComms client)
        {
            m_interface = ainterface;
            m_Client = client;
            // The allocation and the delete in the finally block both use 280 bytes, and the two
            // sizes have to stay equal.
            a.ClientAudio* memory = a.ClientAudio.@new(280ul);
            a.ClientAudio* audio = null;
            bool constructed = false;
            try
            {
                if (memory != null)
                {
                    audio = a.ClientAudio.Construct(memory, client.native());
                }
                // This line is also reached when memory is null, so the finally block frees memory
                // only when Construct throws, and that exception still propagates to the caller.
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    a.ClientAudio.delete(memory, 280ul);
                }
            }
            m_Audio = audio;
            Init();
        }

        /// <summary>
        /// The delegates stay in fields so they live as long as the audio client holds their
        /// function pointers.
        /// </summary>
        unsafe void Init()
        {
            if (m_Audio == null)
            {
                return;
            }
            onPercentDone = new PercentDone(OnPercentDone);
            onMessage = new Message(OnMessage);
            onPlayDone = new PlayDone(OnPlayDone);
            onMicTrouble = new MicTrouble(OnMicTrouble);
            m_Audio->SetCallback(a.AudioCallback.PercentDone, Marshal.GetFunctionPointerForDelegate(onPercentDone));
            m_Audio->SetCallback(a.AudioCallback.Message, Marshal.GetFunctionPointerForDelegate(onMessage));
            m_Audio->SetCallback(a.AudioCallback.PlayDone, Marshal.GetFunctionPointerForDelegate(onPlayDone));
            m_Audio->SetCallback(a.AudioCallback.MicTrouble, Marshal.GetFunctionPointerForDelegate(onMicTrouble));
        }

        unsafe void Dest()
        {
            if (m_Audio == null)
            {
                return;
            }
            // Walks every value of the AudioCallback enum, so a kind added to that enum is cleared
            // too without editing this loop.
            foreach (a.AudioCallback kind in Enum.GetValues(typeof(a.AudioCallback)))
            {
                m_Audio->SetCallback(kind, IntPtr.Zero);
            }
        }

        unsafe void OnMessage(int status, basic_string* text)
        {
            m_interface.Message(status, Lib.fromNative(text));
        }

        unsafe void OnMicTrouble(basic_string* source, basic_string* text, bool trouble)
        {
            m_interface.MicTrouble(Lib.fromNative(source), Lib.fromNative(text), trouble);
        }
    }
}}}
