namespace Fenrevel.Link.Core.Xml
{
   using System;
   using System.Xml.Linq;

   /// <summary>
   /// Represents a panel in the XML configuration.
   /// </summary>
   /// <seealso cref="Device" />
   public class Panel : Device
   {
      #region Construction

      /// <summary>
      /// Initializes a new instance of the <see cref="Panel"/> class.
      /// </summary>
      /// <param name="model">The model.</param>
      public Panel(XElement model)
         : this((string)model.Attribute("name"), (string)model.Attribute("address"), (string)model.Attribute("ip"), (string)model.Attribute("userCode"), (string)model.Attribute("port"))
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="Panel"/> class.
      /// </summary>
      /// <param name="name">The name.</param>
      /// <param name="serialNumber">The serial number.</param>
      /// <param name="ipAddress">The ip address.</param>
      /// <param name="userCode">The user code.</param>
      /// <param name="port">The port.</param>
      public Panel(string name, string serialNumber, string ipAddress, string userCode, string port)
         : base(name, DeviceType.Panel)
      {
         SerialNumber = serialNumber;
         IPAddress = ipAddress;
         UserCode = userCode;
         // For example, "5000" gives 5000, while null or "abc" gives 32000.
         this.Port = port.ToInt() ?? 32000;
      }

      #endregion Construction

      #region Properties

      /// <summary>
      /// Gets the serial number.
      /// </summary>
      /// <value>The serial number.</value>
      public string SerialNumber { get; }

      /// <summary>
      /// Gets the ip address.
      /// </summary>
      /// <value>The ip address.</value>
      public string IPAddress { get; }

      /// <summary>
      /// Gets the user code.
      /// </summary>
      /// <value>The user code.</value>
      public string UserCode { get; }

      /// <summary>
      /// Gets the port.
      /// </summary>
      /// <value>The port.</value>
      public int Port { get; }

      #endregion Properties
   }
}
