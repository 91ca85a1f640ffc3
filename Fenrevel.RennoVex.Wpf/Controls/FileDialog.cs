/*
 * Wraps a WPF open-file dialog for picking one or many files, filtered to a fixed set of
 * extensions. After each pick, the dialog's starting folder moves to where the user picked. Chosen
 * files whose extension is not in the set are rejected.
 */
using System.Collections.Generic;
using System.Linq;
using Fenrevel.Core.Files;
using Fenrevel.Localization;
using Microsoft.Win32;

namespace Fenrevel.RennoVex.Wpf.Controls
{
    public sealed class FileDialog : IFileDialog
    {
        private readonly OpenFileDialog _dialog;

        public FileDialog(string initialDirectory, FileExtensions extensions)
        {
            Extensions = extensions;
            _dialog = new OpenFileDialog { Filter = extensions.Filter, InitialDirectory = initialDirectory };
        }


        public FileExtensions Extensions { get; }


        public IFilePath SelectFile(string defaultFileName)
        {
            _dialog.Multiselect = false;
            _dialog.FileName = defaultFileName.GetDefaultIfEmpty(_dialog.FileName);
            if (_dialog.ShowDialog() != true || _dialog.FileName.IsNullOrEmpty())
            {
                return null;
            }
            var file = (FilePath)_dialog.FileName;
            // The folder is remembered even when the extension check below fails.
            _dialog.InitialDirectory = file.Directory;
            // A wrong extension shows an error prompt and returns null, the same result as a
            // cancel.
            if (!Extensions.Contains(file.Extension))
            {
                Prompt.Show(Resources.Invalid_File, Resources.Error);
                return null;
            }
            // Keeps only the bare name so the next call can prefill it.
            _dialog.FileName = file.Name;
            return file;
        }

        public IEnumerable<IFilePath> SelectFiles()
        {
            _dialog.Multiselect = true;
            var files = _dialog.ShowDialog() == true ? _dialog.FileNames : null;
            // A cancel yields an empty list rather than null.
            files ??= System.Array.Empty<string>();
            var fileObjects = files.Select(f => (FilePath)f).ToList();
            if (fileObjects.Count > 0)
            {
                // The first file's folder becomes the next starting folder; a cancel leaves the
                // folder unchanged.
                _dialog.InitialDirectory = fileObjects[0].Directory;
            }
            // Unlike SelectFile, files with other extensions are dropped without any prompt.
            return fileObjects.Where(file => Extensions.Contains(file.Extension)).ToList();
        }
    }
}
