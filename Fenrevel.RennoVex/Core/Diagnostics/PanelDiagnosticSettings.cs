/*
 * Adds the panel user code and port number to the target IP; PanelDiagnosticsWorkflow passes them
 * to its TFTP and communications steps.
 */
namespace Fenrevel.RennoVex.Core.Diagnostics
{
    public sealed class PanelDiagnosticSettings : DiagnosticSettings
    {
        public PanelDiagnosticSettings(string targetIPAddress, string userCode, int portNumber)
            : base(targetIPAddress)
        {
            UserCode = userCode;
            PortNumber = portNumber;
        }

        public string UserCode { get; }
        public int PortNumber { get; }
    }
}
