namespace Fenrevel.Link.Core.IpcClientComms
{
   using System.Collections.Generic;

   /// <summary>
   /// Represents a response formatted for the Link's IPC.
   /// </summary>
   public sealed class DeviceStatusResponse
   {
      #region Construction

      /// <summary>
      /// Initializes a new instance of the <see cref="DeviceStatusResponse"/> class.
      /// </summary>
      /// <param name="status">The device status.</param>
      public DeviceStatusResponse(DeviceStatus status)
         : this(status.ToEnumerable())
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="DeviceStatusResponse"/> class.
      /// </summary>
      /// <param name="statuses">The statuses.</param>
      public DeviceStatusResponse(IEnumerable<DeviceStatus> statuses)
      {
         // The sequence is stored as given, not copied.
         Statuses = statuses;
      }

      #endregion Construction

      #region Properties

      /// <summary>
      /// Gets the device statuses.
      /// </summary>
      /// <value>The device statuses.</value>
      public IEnumerable<DeviceStatus> Statuses { get; }

      #endregion Properties
   }
}
