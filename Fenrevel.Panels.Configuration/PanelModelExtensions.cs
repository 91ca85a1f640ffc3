namespace Fenrevel.Panels.Configuration
{
   /// <summary>
   /// Provides panel-feature helpers for the <see cref="PanelModel" /> type.
   /// </summary>
   public static class PanelModelExtensions
   {
      /// <summary>
      /// Returns a value indicating whether the model allows Canada compliance.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns><c>true</c> if allowed, otherwise <c>false</c>.</returns>
      public static bool AllowsCanada(this PanelModel source) => source.ModelId == PanelModelId.Pfc6006;

      /// <summary>
      /// Returns a value indicating whether the model allows SLC blinking.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns><c>true</c> if allowed, otherwise <c>false</c>.</returns>
      public static bool AllowsSlcBlinkEnable(this PanelModel source) => !source.ModelId.In(PanelModelId.Pfc4064, PanelModelId.Pfc6006);

      /// <summary>
      /// Returns a value indicating whether the model supports low temperature supervisory.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns><c>true</c> if supported, otherwise <c>false</c>.</returns>
      public static bool SupportsLowTempSupervisory(this PanelModel source) => source.IsGen2() && source.ModelId != PanelModelId.Pfc4064;

      /// <summary>
      /// Returns a value indicating whether the model allows alarm verification time in seconds.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns><c>true</c> if allowed, otherwise <c>false</c>.</returns>
      public static bool AllowsAlarmVerificationTimer(this PanelModel source) => source.AllowsCanada();

      /// <summary>
      /// Returns a value indicating whether the model supports cross zoning.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns><c>true</c> if supported, otherwise <c>false</c>.</returns>
      public static bool SupportsCrossZones(this PanelModel source) => !source.ModelId.In(PanelModelId.Pfc6006);

      /// <summary>
      /// Returns a value indicating whether the model supports device sensitivity.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns><c>true</c> if supported, otherwise <c>false</c>.</returns>
      public static bool SupportsDeviceSensitivity(this PanelModel source) => !source.ModelId.In(PanelModelId.Pfc4064, PanelModelId.Pfc6006);

      /// <summary>
      /// Returns a value indicating whether the model can send periodic detection status emails.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns><c>true</c> if supported, otherwise <c>false</c>.</returns>
      public static bool CanSendPeriodicDetectorStatusEmails(this PanelModel source) => source.SupportsDeviceSensitivity();

      /// <summary>
      /// Returns a value indicating whether the model is a second-generation PFC.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns><c>true</c> if a Gen2 panel, otherwise <c>false</c>.</returns>
      public static bool IsGen2(this PanelModel source) => source.ModelId.In(PanelModelId.JfsIP60, PanelModelId.JfsIP127, PanelModelId.JfsIP4000,
                                                                             PanelModelId.Pfc4064,
                                                                             PanelModelId.Arc100, PanelModelId.Ipa60, PanelModelId.Ipa100, PanelModelId.Ipa4000,
                                                                             PanelModelId.Afc50, PanelModelId.Afc100, PanelModelId.Afc1000);

      /// <summary>
      /// Returns a value indicating whether the model is a big panel.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns><c>true</c> if a big panel, otherwise <c>false</c>.</returns>
      public static bool IsBigPanel(this PanelModel source) => source.ModelId.In(PanelModelId.JfsIP4000, PanelModelId.Pfc6500, PanelModelId.Pfc6500R, PanelModelId.Pfc6800, PanelModelId.P400, PanelModelId.P400R,
                                                                                 PanelModelId.Ipa4000, PanelModelId.Afc1000);

      /// <summary>
      /// Returns a value indicating whether the model is a small panel.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns><c>true</c> if a small panel, otherwise <c>false</c>.</returns>
      public static bool IsSmallPanel(this PanelModel source) => source.ModelId.In(PanelModelId.Pfc6006, PanelModelId.Pfc4064, PanelModelId.Pfc6075, PanelModelId.Pfc6075R, PanelModelId.Pfc6030, PanelModelId.Pfc6127, PanelModelId.Pfc6127R, PanelModelId.Pfc6200, 
                                                                                 PanelModelId.P100, PanelModelId.P200, PanelModelId.P300,
                                                                                 PanelModelId.JfsIP60, PanelModelId.JfsIP127,
                                                                                 PanelModelId.Afc1000,
                                                                                 PanelModelId.Ipa60, PanelModelId.Ipa100);

      /// <summary>
      /// Returns a value indicating whether the model allows releasing functions.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns><c>true</c> if allows releasing, otherwise <c>false</c>.</returns>
      public static bool AllowsReleasing(this PanelModel source) => source.ModelId.In(PanelModelId.JfsIP60, PanelModelId.JfsIP127, PanelModelId.JfsIP4000,
                                                                                    PanelModelId.Pfc6075R, PanelModelId.Pfc6127R, PanelModelId.Pfc6500R, PanelModelId.P400R,
                                                                                    PanelModelId.Ipa60, PanelModelId.Ipa100, PanelModelId.Ipa4000, PanelModelId.Arc100);

      /// <summary>
      /// Returns a value indicating whether the model is a protected brand, such as Janus.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns><c>true</c> if a protected brand, otherwise <c>false</c>.</returns>
      public static bool IsProtected(this PanelModel source) => source.IsBrandedPanel();

      /// <summary>
      /// Returns a value indicating whether the model supports I/O circuits.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns><c>true</c> if supports I/O circuits, otherwise <c>false</c>.</returns>
      public static bool BuiltInPowerSupplyHasIOCircuits(this PanelModel source) => !source.ModelId.In(PanelModelId.Pfc6030, PanelModelId.Pfc6006, PanelModelId.P100, PanelModelId.Pfc4064);

      /// <summary>
      /// Returns a value indicating whether the model is a Janus panel.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns><c>true</c> if a Janus panel, otherwise <c>false</c>.</returns>
      public static bool IsJanusPanel(this PanelModel source) => source.ModelId.In(PanelModelId.JfsIP60, PanelModelId.JfsIP127, PanelModelId.JfsIP4000);

      /// <summary>
      /// Returns a value indicating whether the model is a P-Series panel.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns><c>true</c> if a P-Series panel, otherwise <c>false</c>.</returns>
      public static bool IsPSeriesPanel(this PanelModel source) => source.ModelId.In(PanelModelId.P100, PanelModelId.P200, PanelModelId.P300, PanelModelId.P400, PanelModelId.P400R);

      /// <summary>
      /// Returns a value indicating whether the model is an IPA-series panel.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns><c>true</c> if an IPA-series panel, otherwise <c>false</c>.</returns>
      public static bool IsIpaSeriesPanel(this PanelModel source) => source.ModelId.In(PanelModelId.Ipa60, PanelModelId.Ipa100, PanelModelId.Ipa4000);

      /// <summary>
      /// Returns a value indicating whether the model is a 6500-series panel.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns><c>true</c> if a 6500-series panel, otherwise <c>false</c>.</returns>
      public static bool Is6500Panel(this PanelModel source) => source.ModelId == PanelModelId.Pfc6500;

      /// <summary>
      /// Returns a value indicating whether the model is a Fenrevel panel.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns><c>true</c> if a Fenrevel panel, otherwise <c>false</c>.</returns>
      public static bool IsFenrevelPanel(this PanelModel source) => source.IsPSeriesPanel() || source.IsIpaSeriesPanel() || source.Is6500Panel();

      /// <summary>
      /// Returns a value indicating whether the model is not exclusively supported.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns><c>true</c> if the model is not exclusively supported, otherwise <c>false</c>.</returns>
      public static bool IsNonExclusivePanel(this PanelModel source) => !source.IsFenrevelPanel() && !source.IsJanusPanel();

      /// <summary>
      /// Returns a value indicating whether the model is allowed in a panel network.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns><c>true</c> if allowed in a panel network, otherwise <c>false</c>.</returns>
      public static bool AllowedInPanelNetwork(this PanelModel source) => source.ModelId.In(PanelModelId.Pfc4064, PanelModelId.Ipa60, PanelModelId.Ipa100, PanelModelId.Ipa4000
                                                                                            , PanelModelId.Afc50, PanelModelId.Afc100, PanelModelId.Afc1000);

      /// <summary>
      /// Returns a value indicating the minimum required panel version of the specified model for a panel network.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns>The required version.</returns>
      public static decimal RequiredFirmwareVersionForNetwork(this PanelModel source)
      {
         // A decimal built from all-ones bits, positive and with no scale, is the largest decimal:
         // no firmware version reaches it, so it marks models that cannot join a network.
         if (!source.AllowedInPanelNetwork())
            return new decimal(-1, -1, -1, false, 0);

         // A PFC4064 needs version 6.0. Every other network-capable model needs 7.0.
         return source.ModelId != PanelModelId.Pfc4064 ? 7.0m :
                6.0m;
      }

      /// <summary>
      /// Returns a value indicating the maximum number of addressable devices for a panel.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns>The maximum number of addressable devices.</returns>
      public static int MaximumAllowablePLinkDevices(this PanelModel source)
      {
         // AFC1000 is listed both as a big and as a small panel. It is excluded from the 128
         // branch so that it gets 64.
         return source.ModelId != PanelModelId.Afc1000 && source.IsBigPanel() ? PanelConstants.LargePanelPLinkDeviceMax :
                source.IsSmallPanel() || source.ModelId == PanelModelId.Afc1000 ? PanelConstants.SmallPanelPLinkDeviceMax :
                source.ModelId.In(PanelModelId.Afc50, PanelModelId.Afc100, PanelModelId.Arc100) ? PanelConstants.RestrictedPanelPLinkDeviceMax :
                0;
      }

      /// <summary>
      /// Returns a value indicating the maximum number of PLink SLC modules for a panel.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns>The maximum number of PLink SLC modules.</returns>
      public static int MaximumAllowablePLinkSlcModules(this PanelModel source)
      {
         // Integer division rounds down. For example, 14 / 2 is 7, 62 / 2 is 31, 30 / 2 is 15 and
         // 5 / 2 is 2.
         return source.ModelId == PanelModelId.Pfc6800 ? 14 / 2 :
                source.ModelId.In(PanelModelId.JfsIP4000, PanelModelId.Afc1000, PanelModelId.Ipa4000) ? 32 :
                source.ModelId.In(PanelModelId.Pfc6500, PanelModelId.Pfc6500R) ? 62 / 2 :
                source.ModelId.In(PanelModelId.P400, PanelModelId.P400R) ? 30 / 2 :
                source.ModelId.In(PanelModelId.Pfc6127, PanelModelId.Pfc6127R, PanelModelId.P300) ? 5 / 2 :
                source.ModelId.In(PanelModelId.JfsIP60, PanelModelId.JfsIP127, PanelModelId.Pfc6200, PanelModelId.Afc50, PanelModelId.Afc100, PanelModelId.Ipa60, PanelModelId.Ipa100, PanelModelId.Arc100) ? 1 :
                0;
      }

      /// <summary>
      /// Returns a value indicating the maximum number of internal SLC points for a panel.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns>The maximum number of internal SLC points.</returns>
      public static int MaximumInternalSlcPoints(this PanelModel source)
      {
         // Any model not named here, including the big panels, gets 127.
         return source.ModelId.In(PanelModelId.Pfc6006, PanelModelId.Pfc4064) ? 0 :
                source.ModelId.In(PanelModelId.Pfc6030, PanelModelId.P100) ? 30 :
                source.ModelId.In(PanelModelId.JfsIP60, PanelModelId.Ipa60) ? 60 :
                source.ModelId.In(PanelModelId.Pfc6075, PanelModelId.Pfc6075R, PanelModelId.P200) ? 75 :
                source.ModelId.In(PanelModelId.Afc100, PanelModelId.Arc100) ? 100 :
                source.ModelId == PanelModelId.Afc50 ? 50 :
                127;
      }

      /// <summary>
      /// Returns a value indicating the maximum number of Class A cards for a panel.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns>The maximum number of Class A cards.</returns>
      public static int MaximumAllowableClassACards(this PanelModel source) => source.ModelId == PanelModelId.Pfc6006 ? 0 : 1;

      /// <summary>
      /// Returns a value indicating the maximum number of keypads for a panel.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns>The maximum number of keypads.</returns>
      public static int MaximumAllowableKeypads(this PanelModel source) => source.ModelId == PanelModelId.Pfc6006 ? 4 : 31;

      /// <summary>
      /// Returns a value indicating the maximum number of IDC6-style SLC cards for a panel.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns>The maximum number of IDC6-style SLC cards.</returns>
      public static int MaximumAllowableIdc6Cards(this PanelModel source) => source.IsGen2() && source.ModelId != PanelModelId.Arc100 ? 31 : 0;

      /// <summary>
      /// Returns a value indicating the maximum number of DRV50 or LED16 cards for a panel.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns>The maximum number of DRV50 or LED16 cards.</returns>
      public static int MaximumAllowableDrv50OrLed16Cards(this PanelModel source) => source.ModelId == PanelModelId.Pfc6006 ? 0 : source.IsBigPanel() ? 62 : 10;

      /// <summary>
      /// Returns a value indicating the maximum number of MC1000-Hosts for a panel.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns>The maximum number of MC1000-Hosts.</returns>
      public static int MaximumAllowableMc1000Hosts(this PanelModel source) => source.IsGen2() ? 31 : 0;

      /// <summary>
      /// Returns a value indicating the maximum number of MC1000-Clients for a panel.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns>The maximum number of MC1000-Clients.</returns>
      public static int MaximumAllowableMc1000Clients(this PanelModel source) => source.IsGen2() ? 1 : 0;

      /// <summary>
      /// Returns a value indicating the maximum number of power supplies for a panel.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns>The maximum number of power supplies.</returns>
      public static int MaximumAllowablePowerSupplies(this PanelModel source) => source.DefaultMaximumForIndividualPLinks();

      /// <summary>
      /// Returns a value indicating the maximum number of Relay5 cards for a panel.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns>The maximum number of Relay5 cards.</returns>
      public static int MaximumAllowableRelay5Cards(this PanelModel source) => source.DefaultMaximumForIndividualPLinks();

      /// <summary>
      /// Returns a value indicating the maximum number of FCB1000 cards for a panel.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns>The maximum number of FCB1000 cards.</returns>
      public static int MaximumAllowableFcb1000Cards(this PanelModel source) => source.DefaultMaximumForIndividualPLinks();

      /// <summary>
      /// Returns a value indicating the maximum number of SPG1000 cards for a panel.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns>The maximum number of SPG1000 cards.</returns>
      public static int MaximumAllowableSpg1000Cards(this PanelModel source) => source.DefaultMaximumForIndividualPLinks();

      /// <summary>
      /// Returns a value indicating the maximum number of FIB1000 cards for a panel.
      /// </summary>
      /// <param name="source">The model.</param>
      /// <returns>The maximum number of FIB1000 cards.</returns>
      public static int MaximumAllowableFib1000Cards(this PanelModel source) => source.DefaultMaximumForIndividualPLinks();

      /// <summary>
      /// Both Janus and IPA models count as branded, and so as protected.
      /// </summary>
      private static bool IsBrandedPanel(this PanelModel source) => source.IsJanusPanel() || source.ModelId.In(PanelModelId.Ipa60, PanelModelId.Ipa100, PanelModelId.Ipa4000);

      /// <summary>
      /// PFC6006 allows none of these cards. Every other model allows 31.
      /// </summary>
      private static int DefaultMaximumForIndividualPLinks(this PanelModel source) => source.ModelId == PanelModelId.Pfc6006 ? 0 : PanelConstants.IndividualExternalPLinkDeviceMax;
   }
}
