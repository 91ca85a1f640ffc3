namespace Fenrevel.RennoVex.IntelliViewLink.Views
{
    /// <summary>
    /// The link's properties: its account and the remote system's hostname.
    /// </summary>
    sealed partial class LinkPropertiesControl
    {
        public LinkPropertiesControl() => InitializeComponent();
    }
}
