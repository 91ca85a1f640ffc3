/*
 * Numbered list of diagnostic steps, keyed from zero. The constructor always adds Ping as step 0,
 * so any AddStep call made by a subclass constructor comes after it.
 */
using System.Collections.Generic;

namespace Fenrevel.RennoVex.Core.Diagnostics
{
    public class DiagnosticsWorkflow : IDiagnosticsWorkflow
    {
        private readonly IDictionary<int, IDiagnosticStep> _steps = new Dictionary<int, IDiagnosticStep>();

        public DiagnosticsWorkflow(IDiagnosticSettings settings, DiagnosticTarget target) =>
            AddStep(new Ping(settings.TargetIPAddress, target));

        /// <summary>
        /// The key is the current StepCount and StepCount is then raised by one, so keys stay
        /// contiguous, for example 0, 1, 2.
        /// </summary>
        protected void AddStep(IDiagnosticStep step) => _steps.Add(StepCount++, step);

        public int StepCount { get; private set; }

        /// <summary>
        /// Returns null for any number outside 0 to StepCount - 1.
        /// </summary>
        public IDiagnosticStep GetStep(int stepNumber) => _steps.GetValueOrDefault(stepNumber);
    }
}
