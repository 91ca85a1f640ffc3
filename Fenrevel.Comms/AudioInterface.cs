namespace Fenrevel { namespace Network { namespace Native
{
    /// <summary>
    /// Receives what the native audio client reports, from within AudioComms.Service.
    /// </summary>
    public interface AudioInterface
    {
        void PercentDone(double seconds, double totalSeconds);

        void PlayDone();

        void Message(int status, string text);

        void MicTrouble(string source, string text, bool trouble);
    }
}}}
