/*
 * Exposes a workflow's step count and a way to look up a step by its number.
 */
namespace Fenrevel.RennoVex.Core.Diagnostics
{
    public interface IDiagnosticsWorkflow
    {
        int StepCount { get; }
        IDiagnosticStep GetStep(int stepNumber);
    }
}
