/*
 * Three command-id enums: ObjectCommandId for IClient.SendCommandAsync, plus client object and
 * client signal commands; each is a parameter of one IClientAuditor.Audit overload.
 */
namespace Fenrevel.RennoVex.ClientProtocol
{
    public enum ClientObjectCommandId
    {
        ServerConfigured,
        ExportConfiguration,
        RemoveDevice
    }

    public enum ObjectCommandId
    {
        Silence,
        Reset,
        Drill,
        Disable,
        Enable,
        DiscoverDevices,
        DiscoverObjects,
        AddNotify,
        RemoveNotify,
        Clear
    }

    public enum ClientSignalCommandId
    {
        LocalAck,
        PanelAck,
        RemoveSignal
    }
}
