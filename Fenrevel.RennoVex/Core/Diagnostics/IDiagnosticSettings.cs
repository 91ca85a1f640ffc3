/*
 * Settings contract that exposes the IP address a diagnostic targets.
 */
namespace Fenrevel.RennoVex.Core.Diagnostics
{
    public interface IDiagnosticSettings
    {
        string TargetIPAddress { get; }
    }
}
