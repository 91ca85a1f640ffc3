namespace Fenrevel.Link.Core.Views
{
   using System.Windows.Controls;

   /// <summary>
   /// The properties control for panels.
   /// </summary>
   /// <seealso cref="UserControl" />
   public sealed partial class PanelPropertiesControl : UserControl
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="PanelPropertiesControl"/> class.
      /// </summary>
      public PanelPropertiesControl()
      {
         // Builds the control from its markup.
         InitializeComponent();
      }
   }
}
