/*
 * One diagnostic step: a progress label and an asynchronous run that returns a result.
 */
using System.Threading.Tasks;

namespace Fenrevel.RennoVex.Core.Diagnostics
{
    public interface IDiagnosticStep
    {
        string InProgressName { get; }
        Task<DiagnosticStepResult> RunAsync();
    }
}
