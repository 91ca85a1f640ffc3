using Fenrevel.RennoVex.Panels;
using Fenrevel.Wpf;

namespace Fenrevel.RennoVex.PanelImports.ViewModels
{
    /// <summary>
    /// The configuration staged for one panel, if any, and the file it was read from, if any.
    /// </summary>
    public sealed class PanelConfigurationViewModel : BindableBase
    {
        private PanelConfigurationWrapper? _data;

        public PanelConfigurationViewModel()
        {
        }

        public PanelConfigurationViewModel(PanelConfigurationWrapper data, string? filePath)
        {
            _data = data;
            FilePath = filePath;
        }

        /// <summary>
        /// Null for a panel entered by hand until a configuration is retrieved for it.
        /// </summary>
        public PanelConfigurationWrapper? Data
        {
            get { return _data; }

            set { SetProperty(ref _data, value); }
        }

        public string? FilePath { get; }
    }
}
