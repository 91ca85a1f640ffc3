namespace Fenrevel.RennoVex.PanelImports.ViewModels
{
    /// <summary>
    /// What tells panels apart: no two panels may share a serial number or an IP address.
    /// </summary>
    public interface IPanelId
    {
        string? SerialNumber { get; }

        string? IPAddress { get; }
    }
}
