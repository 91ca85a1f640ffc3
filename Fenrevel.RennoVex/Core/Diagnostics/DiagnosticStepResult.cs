/*
 * Outcome of a diagnostic step: a message, a severity of Success, Warning or Failure, and optional
 * details with a possible cause and recommended actions. Results come only from the static
 * factories, because the constructor is private.
 */
namespace Fenrevel.RennoVex.Core.Diagnostics
{
    public sealed class DiagnosticStepResultDetails
    {
        /// <summary>
        /// Either text may be null; the successful result of the TFTP step passes null recommended
        /// actions.
        /// </summary>
        public DiagnosticStepResultDetails(string possibleCause, string recommendedActions)
        {
            PossibleCause = possibleCause;
            RecommendedActions = recommendedActions;
        }

        public string PossibleCause { get;  }
        public string RecommendedActions { get; }
    }

    public sealed class DiagnosticStepResult
    {
        private DiagnosticStepResult(string diagnosticMessage, DiagnosticStepResultDetails details, DiagnosticStepResultSeverity severity)
        {
            DiagnosticMessage = diagnosticMessage;
            Details = details;
            Severity = severity;
        }

        /// <summary>
        /// With no details given, Details is null, so code that reads a successful result must
        /// allow for null.
        /// </summary>
        public static DiagnosticStepResult Success(string message) => Success(message, null);
        public static DiagnosticStepResult Success(string message, DiagnosticStepResultDetails details) => new DiagnosticStepResult(message, details, DiagnosticStepResultSeverity.Success);
        /// <summary>
        /// Fail and Warn always take a details argument, which the Ping, TFTP and communications
        /// steps fill with a cause and actions.
        /// </summary>
        public static DiagnosticStepResult Fail(string message, DiagnosticStepResultDetails details) => new DiagnosticStepResult(message, details, DiagnosticStepResultSeverity.Failure);
        public static DiagnosticStepResult Warn(string message, DiagnosticStepResultDetails details) => new DiagnosticStepResult(message, details, DiagnosticStepResultSeverity.Warning);

        public string DiagnosticMessage { get; }
        public DiagnosticStepResultSeverity Severity { get; }
        public DiagnosticStepResultDetails Details { get; }
    }
}
