/*
 * Wraps one diagnostic step for display and starts in the in-progress state, knowing only the
 * step's in-progress name. RunAsync awaits the step, then clears InProgress and copies the step's
 * details, severity and message. Each of these updates raises a change notification.
 */
using System.Threading.Tasks;
using Fenrevel.RennoVex.Core.Diagnostics;
using Fenrevel.Wpf;

namespace Fenrevel.RennoVex.Wpf.PanelDiagnostics.ViewModels
{
    public sealed class DiagnosticResultViewModel : BindableBase
    {
        private readonly IDiagnosticStep _model;
        private string _message;
        /// <summary>
        /// Starts true so a newly added row shows as running before RunAsync is called.
        /// </summary>
        private bool _inProgress = true;
        private DiagnosticStepResultDetails _details;
        private DiagnosticStepResultSeverity _severity;


        public DiagnosticResultViewModel(IDiagnosticStep model)
        {
            _model = model;
            InProgressName = _model.InProgressName;
        }

        public string InProgressName { get; }

        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }

        public bool InProgress
        {
            get => _inProgress;
            set => SetProperty(ref _inProgress, value);
        }

        public DiagnosticStepResultDetails Details
        {
            get => _details;
            set => SetProperty(ref _details, value);
        }

        public DiagnosticStepResultSeverity Severity
        {
            get => _severity;
            set => SetProperty(ref _severity, value);
        }

        public async Task RunAsync()
        {
            var result = await _model.RunAsync();
            // InProgress is cleared before the result fields are filled, so the view briefly sees
            // a finished step that still holds its previous values.
            InProgress = false;
            Details = result.Details;
            Severity = result.Severity;
            Message = result.DiagnosticMessage;
        }
    }
}
