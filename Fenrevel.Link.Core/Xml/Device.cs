namespace Fenrevel.Link.Core.Xml
{
   /// <summary>
   /// Represents a device in the XML configuration.
   /// </summary>
   public class Device
   {
      #region Construction

      /// <summary>
      /// Initializes a new instance of the <see cref="Device"/> class.
      /// </summary>
      /// <param name="name">The name of the device.</param>
      /// <param name="type">The device's type.</param>
      protected Device(string name, DeviceType type)
      {
         Name = name;
         Type = type;
      }

      #endregion Construction

      #region Properties

      /// <summary>
      /// Gets or sets the device name.
      /// </summary>
      /// <value>The name.</value>
      public string Name { get; set; }

      /// <summary>
      /// Gets the type.
      /// </summary>
      /// <value>The type.</value>
      public DeviceType Type { get; }

      #endregion Properties
   }
}
