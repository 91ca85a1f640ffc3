namespace Fenrevel.Link.Core
{
   using System.Collections.Generic;
   using System.Linq;
   using Fenrevel.Link.Core.ViewModels;
   using Fenrevel.Link.Core.Xml;
   using Fenrevel.RennoVex.Panels;

   /// <summary>
   /// Creates view models from the XML configuration.
   /// </summary>
   public class DeviceViewModelFactory
   {
      #region Fields

      /// <summary>
      /// Used for every device type that has no registered creator; never null-checked here, so it
      /// must be supplied.
      /// </summary>
      private readonly IDeviceViewModelCreator _defaultCreator;

      /// <summary>
      /// One creator per device type; a type registered again replaces the earlier creator.
      /// </summary>
      private readonly Dictionary<DeviceType, IDeviceViewModelCreator> _creators = new Dictionary<DeviceType, IDeviceViewModelCreator>();

      #endregion

      #region Construction

      /// <summary>
      /// Initializes a new instance of the <see cref="DeviceViewModelFactory"/> class.
      /// </summary>
      /// <param name="defaultCreator">The creator used to create a device if no type-specific creator is registered (probably a group device creator).</param>
      public DeviceViewModelFactory(IDeviceViewModelCreator defaultCreator)
      {
         _defaultCreator = defaultCreator;
      }

      /// <summary>
      /// Registers a new device type.
      /// </summary>
      /// <param name="creator">Creator for the view model of the device type.</param>
      /// <param name="types">The registered device types.</param>
      /// <returns>This instance.</returns>
      public DeviceViewModelFactory Add(
         IDeviceViewModelCreator creator,
         params DeviceType[] types)
      {
         // A null types array registers nothing; the same creator may be bound to several types in
         // one call.
         types?.ForEach((t) => _creators.AddOrReplace(t, creator));
         // Returns this instance so registrations can be chained.
         return this;
      }

      /// <summary>
      /// Creates a panel view model.
      /// </summary>
      /// <param name="panel">The panel configuration.</param>
      /// <param name="parent">The parent view model.</param>
      /// <returns>A new instance.</returns>
      public static DeviceViewModel Create(PanelConfigurationWrapper panel, DeviceViewModel parent)
      {
         var viewModel = new PanelViewModel(panel, parent);
         viewModel.Commands.Add(new PanelDiagnosticsCommand(viewModel));
         return viewModel;
      }

      /// <summary>
      /// Creates a device's view model.
      /// </summary>
      /// <param name="model">The device configuration.</param>
      /// <param name="parent">The parent view model.</param>
      /// <returns>A new instance.</returns>
      public DeviceViewModel Create(Device model, DeviceViewModel parent)
      {
         // A registered creator that returns null also falls through to the default creator.
         return _creators.GetValueOrDefault(model.Type)?.Create(model, parent) ?? _defaultCreator.Create(model, parent);
      }

      #endregion
   }
}
