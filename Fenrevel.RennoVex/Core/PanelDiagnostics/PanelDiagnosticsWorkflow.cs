/*
 * Panel workflow with Ping at step 0 from the base constructor, database retrieval at 1 and the
 * communications probe at 2, all using one IP and user code.
 */
using Fenrevel.RennoVex.Core.Diagnostics;

namespace Fenrevel.RennoVex.Core.PanelDiagnostics
{
    public sealed class PanelDiagnosticsWorkflow : DiagnosticsWorkflow
    {
        public PanelDiagnosticsWorkflow(PanelDiagnosticSettings settings)
            : base(settings, DiagnosticTarget.Panel)
        {
            AddStep(new TftpDiagnosticStep(settings.TargetIPAddress, settings.UserCode));
            AddStep(new CommunicationsDiagnosticStep(settings.TargetIPAddress, settings.UserCode, settings.PortNumber));
        }
    }
}
