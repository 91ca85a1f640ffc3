namespace Fenrevel.Link.Core
{
   using System;
   using System.Windows.Input;

   /// <summary>
   /// The root node for all devices.
   /// </summary>
   public class LinkViewModel : DeviceViewModel
   {
      #region Properties

      /// <summary>
      /// Gets the version of this application.
      /// </summary>
      /// <value>The version.</value>
      public static string Version => typeof(LinkViewModel).Assembly.GetName().Version.ToString();

      /// <summary>
      /// Gets the register command.
      /// </summary>
      /// <value>The register command.</value>
      public ICommand RegisterCommand { get; }

      /// <summary>
      /// Gets the view license command.
      /// </summary>
      /// <value>The view license command.</value>
      public ICommand ViewLicenseCommand { get; }

      #endregion Properties

      #region IPropertiesHost Members

      /// <inheritdoc/>
      public override string Id => 1.ToStringInvariant();

      /// <inheritdoc/>
      public override string DataType => "Link";

      /// <inheritdoc/>
      public override string DisplayName => Name;

      /// <summary>
      /// Gets or sets the hostname.
      /// </summary>
      /// <value>The hostname.</value>
      public string Hostname
      {
         // The hostname comes from the link's alternate hostname status; null when that status
         // carries no message.
         get => _hostname;
         set => SetProperty(ref _hostname, value);
      }

      #endregion IPropertiesHost Members

      #region Construction

      /// <inheritdoc cref="DeviceViewModel"/>
      public LinkViewModel(string name, DeviceViewModel parent, ICommand registerCommand, ICommand viewLicenseCommand)
         : base(name, parent)
      {
         RegisterCommand = registerCommand;
         ViewLicenseCommand = viewLicenseCommand;
      }

      #endregion Construction

      #region Fields

      private string _hostname;

      #endregion Fields
   }
}
