/*
 * Maps firmware application names to PanelModelId values and back, using one fixed table with a
 * single entry per name. Lookups by full application name first strip a version suffix. The
 * remaining name must then match exactly and case-sensitively, and names that do not match yield
 * the enum's default value.
 */
using System.Collections.Generic;
using System.Linq;

namespace Fenrevel.Panels.Configuration
{
   internal static class FirmwareApplicationPanelModelIds
   {
      /// <summary>
      /// Keys are bare firmware application names with no version, and every value appears once,
      /// which the reverse lookup relies on.
      /// </summary>
      private static readonly Dictionary<string, PanelModelId> _map = new Dictionary<string, PanelModelId>()
      {
         { "IP60", PanelModelId.JfsIP60 },
         { "IP127", PanelModelId.JfsIP127 },
         { "IP4000", PanelModelId.JfsIP4000 },
         { "PFC6075", PanelModelId.Pfc6075 },
         { "PFC6075R", PanelModelId.Pfc6075R },
         { "PFC6030", PanelModelId.Pfc6030 },
         { "PFC6006", PanelModelId.Pfc6006 },
         { "PFC6127", PanelModelId.Pfc6127 },
         { "PFC6127R", PanelModelId.Pfc6127R },
         { "P100", PanelModelId.P100 },
         { "P200", PanelModelId.P200 },
         { "P300", PanelModelId.P300 },
         { "P400", PanelModelId.P400 },
         { "P400R", PanelModelId.P400R },
         { "PFC6200", PanelModelId.Pfc6200 },
         { "PFC6500", PanelModelId.Pfc6500 },
         { "PFC6500R", PanelModelId.Pfc6500R },
         { "PFC6800", PanelModelId.Pfc6800 },
         { "PFC4064", PanelModelId.Pfc4064 },
         { "AFC50", PanelModelId.Afc50 },
         { "AFC100", PanelModelId.Afc100 },
         { "AFC1000", PanelModelId.Afc1000 },
         { "IPA60", PanelModelId.Ipa60 },
         { "IPA100", PanelModelId.Ipa100 },
         { "IPA4000", PanelModelId.Ipa4000 },
         { "ARC100", PanelModelId.Arc100 },
      };

      public static string GetFirmwareApplicationName(PanelModelId modelId)
      {
         // Builds the reverse map on each call; ToDictionary would throw if two names ever shared
         // one ID. An ID with no entry returns null.
         return _map.ToDictionary(m => m.Value, m => m.Key).GetValueOrDefault(modelId);
      }

      public static PanelModelId GetFromApplicationName(string applicationName)
      {
         // Example: 'PFC4064 V.8.3' becomes 'PFC4064' and maps to Pfc4064, while a name containing
         // no ' V' is looked up whole.
         return _map.GetValueOrDefault(GetFirmwareApplicationNameFromApplicationName(applicationName) ?? string.Empty);
      }

      internal static PanelModelId GetFromFirmwareApplicationName(string firmwareApplicationName)
      {
         return _map.GetValueOrDefault(firmwareApplicationName);
      }

      // An application name such as 'PFC4064 V.8.3' carries a version suffix that is cut off here
      private static string GetFirmwareApplicationNameFromApplicationName(string applicationName)
      {
         return applicationName.Split(new[] { " V" }, System.StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();
      }
   }
}
