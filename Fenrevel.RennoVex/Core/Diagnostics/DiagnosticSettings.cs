/*
 * Holds the target IP address that DiagnosticsWorkflow passes to its Ping step.
 */
namespace Fenrevel.RennoVex.Core.Diagnostics
{
    public class DiagnosticSettings : IDiagnosticSettings
    {
        public DiagnosticSettings(string targetIPAddress) =>
            TargetIPAddress = targetIPAddress;

        public string TargetIPAddress { get; }
    }
}
