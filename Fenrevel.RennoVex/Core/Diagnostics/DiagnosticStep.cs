/*
 * Base class for diagnostic steps. It stores the in-progress label its subclass gives and leaves
 * RunAsync to each subclass.
 */
using System.Threading.Tasks;

namespace Fenrevel.RennoVex.Core.Diagnostics
{
    internal abstract class DiagnosticStep : IDiagnosticStep
    {
        public string InProgressName { get; }
        public abstract Task<DiagnosticStepResult> RunAsync();
        protected DiagnosticStep(string inProgressName) => InProgressName = inProgressName;
    }
}
