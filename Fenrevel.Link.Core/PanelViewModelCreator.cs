/*
 * Builds panel view models for the factory, attaching a diagnostics command to each.
 */
namespace Fenrevel.Link.Core
{
   using Fenrevel.Link.Core.ViewModels;
   using Fenrevel.Link.Core.Xml;

   /// <summary>
   /// Creates view models for panel devices.
   /// </summary>
   public sealed class PanelViewModelCreator : DeviceViewModelCreator
   {
      #region IDeviceViewModelCreator Members

      public override DeviceViewModel Create(Device model, DeviceViewModel parent)
      {
         // The cast throws for any non-Panel model, so register this creator only for panel types.
         var viewModel = new PanelViewModel((Panel)model, parent);
         viewModel.Commands.Add(new PanelDiagnosticsCommand(viewModel));
         return viewModel;
      }

      #endregion IDeviceViewModelCreator Members
   }
}
