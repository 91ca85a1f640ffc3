namespace Fenrevel.Link.Core.IpcClientComms
{
   /// <summary>
   /// Represents the status of a device as reported by the IPC.
   /// </summary>
   public sealed class DeviceStatus
   {
      #region Construction

      /// <summary>
      /// Initializes a new instance of the <see cref="DeviceStatus"/> class.
      /// </summary>
      /// <param name="address">The device's address.</param>
      /// <param name="key">The device status key.</param>
      /// <param name="isTrouble">Is the device reporting a trouble.</param>
      /// <param name="message">The device status message (empty if no trouble).</param>
      public DeviceStatus(string address, string key, bool isTrouble, string message)
      {
         Address = address;
         Key = key;
         IsTrouble = isTrouble;
         Message = message;
      }

      #endregion Construction

      #region Properties

      /// <summary>
      /// Gets the device's address.
      /// </summary>
      /// <value>The device's address.</value>
      public string Address { get; }

      /// <summary>
      /// Gets the device status key.
      /// </summary>
      /// <value>The device status key.</value>
      public string Key { get; }

      /// <summary>
      /// Gets a value indicating whether the status is reporting a trouble.
      /// </summary>
      /// <value><c>true</c> if is trouble; otherwise, <c>false</c>.</value>
      public bool IsTrouble { get; }

      /// <summary>
      /// Gets the message of the status if trouble.
      /// </summary>
      /// <value>The message or an empty string.</value>
      public string Message { get; }

      /// <summary>
      /// Gets a value indicating whether this trouble is being removed.
      /// </summary>
      /// <value><c>true</c> if this instance is removed; otherwise, <c>false</c>.</value>
      public bool IsRemoved => Message.IsNullOrEmpty();

      #endregion Properties
   }
}
