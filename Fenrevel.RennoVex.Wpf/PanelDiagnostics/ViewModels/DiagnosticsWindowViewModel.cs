/*
 * Runs a diagnostics workflow for one named device, one step at a time. Each step gets a result
 * row added to Results before it runs, so the list grows during the run and shows the current step
 * as in progress.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Fenrevel.RennoVex.Core.Diagnostics;
using Fenrevel.Wpf;

namespace Fenrevel.RennoVex.Wpf.PanelDiagnostics.ViewModels
{
    public sealed class DiagnosticsWindowViewModel
    {
        private readonly IDiagnosticsWorkflow _workflow;

        public ObservableCollection<DiagnosticResultViewModel> Results { get; } = new ObservableCollection<DiagnosticResultViewModel>();


        public DiagnosticsWindowViewModel(IDiagnosticsWorkflow workflow, string deviceName)
        {
            _workflow = workflow;
            DeviceName = deviceName;
            RunCommand = new AsyncDelegateCommand(RunAsync);
        }

        public string DeviceName { get; }

        public ICommand RunCommand { get; }


        private async Task RunAsync()
        {
            // Steps run strictly in order, and the next step is fetched only after the previous
            // one finishes; a workflow with zero steps adds nothing.
            for (int stepNumber = 0; stepNumber < _workflow.StepCount; stepNumber++)
            {
                var result = new DiagnosticResultViewModel(_workflow.GetStep(stepNumber));
                Results.Add(result);
                await result.RunAsync();
            }
        }
    }
}
