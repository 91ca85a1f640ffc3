namespace Fenrevel.Link.Core
{
   using Fenrevel.Link.Core.ViewModels;
   using Fenrevel.RennoVex.Core.Diagnostics;
   using Fenrevel.RennoVex.Core.PanelDiagnostics;
   using Fenrevel.RennoVex.Wpf.PanelDiagnostics.ViewModels;
   using Fenrevel.RennoVex.Wpf.PanelDiagnostics.Views;

   /// <summary>
   /// A device command that starts the panel diagnostics module.
   /// </summary>
   public sealed class PanelDiagnosticsCommand : DeviceCommand
   {
      #region Construction

      /// <summary>
      /// Initializes a new instance of the <see cref="PanelDiagnosticsCommand"/> class.
      /// </summary>
      /// <param name="panel">The view model of the panel to use the diagnostics module with.</param>
      public PanelDiagnosticsCommand(PanelViewModel panel)
         : base("Run Panel Diagnostics", DeviceCommandType.Diagnostics)
      {
         _panel = panel;
      }

      #endregion Construction

      #region Methods

      /// <inheritdoc cref="Execute()"/>
      protected override void Execute()
      {
         // The dialog uses the panel's address, user code and port as they are when the command
         // runs, and blocks until closed.
         var window = new DiagnosticsWindow(new DiagnosticsWindowViewModel(new PanelDiagnosticsWorkflow(new PanelDiagnosticSettings(_panel.IPAddress, _panel.UserCode, _panel.PortNumber)), _panel.Name));
         window.ShowDialog();
      }

      #endregion Methods

      #region Fields

      private readonly PanelViewModel _panel;

      #endregion Fields
   }
}
