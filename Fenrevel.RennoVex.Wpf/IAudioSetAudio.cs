using Fenrevel.Core.Files;

namespace Fenrevel.RennoVex.Wpf
{
    public interface IAudioSetAudio
    {
        string DefaultFileName { get; }

        string RecordingName { get; }

        /// <summary>
        /// Writes the recording to the file; false when nothing was written.
        /// </summary>
        bool Save(IFilePath filePath, bool overwrite);
    }
}
