namespace Fenrevel.Panels.Configuration
{
   /// <summary>
   /// Provides basic panel model data.
   /// </summary>
   public sealed class PanelModel
   {
      /// <summary>
      /// The firmware name doubles as the display name.
      /// </summary>
      internal PanelModel(string firmwareApplicationName) : this(firmwareApplicationName, firmwareApplicationName)
      {
      }

      internal PanelModel(string firmwareApplicationName, string userFriendlyName)
      {
         FirmwareApplicationName = firmwareApplicationName;
         UserFriendlyName = userFriendlyName;
         // If the name is not in the map, ModelId becomes the enum's default value.
         ModelId = FirmwareApplicationPanelModelIds.GetFromFirmwareApplicationName(firmwareApplicationName);
      }

      /// <summary>
      /// Gets the panel model ID.
      /// </summary>
      public PanelModelId ModelId { get; }

      /// <summary>
      /// Gets the panel model name as found in an APP file, configuration file, or APP FIFO.
      /// </summary>
      public string FirmwareApplicationName { get; }

      /// <summary>
      /// Gets the panel model name as used by personnel.
      /// </summary>
      public string UserFriendlyName { get; }
   }
}
