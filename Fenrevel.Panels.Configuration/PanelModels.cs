using System.Collections.Generic;
using System.Linq;

namespace Fenrevel.Panels.Configuration
{
   /// <summary>
   /// Provides a central location for panel model data.
   /// </summary>
   public static class PanelModels
   {
      /// <summary>
      /// Each key must match the ID that its firmware name maps to. Otherwise a model's ModelId
      /// would not agree with its key here.
      /// </summary>
      private static readonly Dictionary<PanelModelId, PanelModel> _models = new Dictionary<PanelModelId, PanelModel>()
      {
         { PanelModelId.JfsIP60, new PanelModel("IP60", "JFS-IP60") },
         { PanelModelId.JfsIP127, new PanelModel("IP127", "JFS-IP127") },
         { PanelModelId.JfsIP4000, new PanelModel("IP4000", "JFS-IP4000") },
         { PanelModelId.Pfc6075, new PanelModel("PFC6075") },
         { PanelModelId.Pfc6075R, new PanelModel("PFC6075R") },
         { PanelModelId.Pfc6030, new PanelModel("PFC6030") },
         { PanelModelId.Pfc6006, new PanelModel("PFC6006") },
         { PanelModelId.Pfc6127, new PanelModel("PFC6127") },
         { PanelModelId.Pfc6127R, new PanelModel("PFC6127R") },
         { PanelModelId.Pfc6200, new PanelModel("PFC6200") },
         { PanelModelId.Pfc6500, new PanelModel("PFC6500") },
         { PanelModelId.Pfc6500R, new PanelModel("PFC6500R") },
         { PanelModelId.Pfc6800, new PanelModel("PFC6800") },
         { PanelModelId.Pfc4064, new PanelModel("PFC4064") },
         { PanelModelId.P100, new PanelModel("P100") },
         { PanelModelId.P200, new PanelModel("P200") },
         { PanelModelId.P300, new PanelModel("P300") },
         { PanelModelId.P400, new PanelModel("P400") },
         { PanelModelId.P400R, new PanelModel("P400R") },
         { PanelModelId.Ipa60, new PanelModel("IPA60", "IPA-60") },
         { PanelModelId.Ipa100, new PanelModel("IPA100", "IPA-100") },
         { PanelModelId.Ipa4000, new PanelModel("IPA4000", "IPA-4000") },
         { PanelModelId.Afc50, new PanelModel("AFC50", "AFC-50") },
         { PanelModelId.Afc100, new PanelModel("AFC100", "AFC-100") },
         { PanelModelId.Afc1000, new PanelModel("AFC1000", "AFC-1000") },
         { PanelModelId.Arc100, new PanelModel("ARC100", "ARC-100") },
      };

      /// <summary>
      /// Gets all panels.
      /// </summary>
      public static IReadOnlyCollection<PanelModel> All => _models.Values.ToList();

      /// <summary>
      /// Gets the specified model using the panel model ID.
      /// </summary>
      public static PanelModel Get(PanelModelId id)
      {
         // An unknown ID returns null. The same happens for an unrecognized application name,
         // which maps to the enum's default value.
         return _models.GetValueOrDefault(id);
      }

      /// <summary>
      /// Gets the specified model using the panel's application name.
      /// For '7.6 - PFP-CA', this should be 'PFC6200'. For 'PFC-4064', this should be the full string.
      /// </summary>
      public static PanelModel Get(string applicationName)
      {
         // Throws if applicationName is null, because the string is split before the lookup.
         return Get(FirmwareApplicationPanelModelIds.GetFromApplicationName(applicationName));
      }
   }
}
