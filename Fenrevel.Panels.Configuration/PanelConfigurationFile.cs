using System.Collections.Generic;

namespace Fenrevel.Panels.Configuration
{
   /// <summary>
   /// Represents a filesystem file containing panel configurations.
   /// </summary>
   public sealed class PanelConfigurationFile : List<PanelConfiguration>
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="PanelConfigurationFile" /> class.
      /// </summary>
      public PanelConfigurationFile()
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="PanelConfigurationFile" /> class.
      /// </summary>
      /// <param name="panels">The panels to add to the file.</param>
      public PanelConfigurationFile(IEnumerable<PanelConfiguration> panels) : this()
      {
         // Panels are kept in the given order, and the writer emits them in that same order.
         AddRange(panels);
      }
   }
}
