/*
 * Holds one audio resource as WAV bytes, with names derived from the resource name. It writes the
 * bytes to a path only when there are any and the file is absent or may be replaced.
 */
using System;
using System.Resources;
using Fenrevel.Core.Extensions;
using Fenrevel.Core.Files;

namespace Fenrevel.RennoVex.Wpf
{
    public sealed class AudioSetAudio : IAudioSetAudio
    {
        private readonly byte[] _audioFileBytes;

        public AudioSetAudio(string resourceName, byte[] audioFile)
        {
            // A null payload becomes empty, so Save then returns false instead of writing.
            _audioFileBytes = audioFile ?? Array.Empty<byte>();
            // For example, Door_Open gives door-open.wav here and the recording name Door Open
            // below.
            DefaultFileName = resourceName.Replace("_", "-").ToLowerInvariant() + ".wav";
            RecordingName = resourceName.Replace("_", " ");
        }

        public string DefaultFileName { get; }

        public string RecordingName { get; }

        public bool Save(IFilePath filePath, bool overwrite)
        {
            if (_audioFileBytes.Length == 0)
            {
                return false;
            }

            if (!filePath.Exists || overwrite)
            {
                filePath.AsFile().Delete();
                FileSystemFile.FromBytes(filePath.FullPath, _audioFileBytes);

                return true;
            }

            return false;
        }
    }
}
