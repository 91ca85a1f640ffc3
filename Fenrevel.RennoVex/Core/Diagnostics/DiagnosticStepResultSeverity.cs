/*
 * Severity of a step result; a failed Ping gives Warning, not Failure.
 */
namespace Fenrevel.RennoVex.Core.Diagnostics
{
    public enum DiagnosticStepResultSeverity
    {
        Success,
        Warning,
        Failure
    }
}
