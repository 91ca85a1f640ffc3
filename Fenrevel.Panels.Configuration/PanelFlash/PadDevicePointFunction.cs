/*
 * Numbers the job a device point is set to do, stored in one byte, so each member must stay within
 * 0–255. The members run 0–57 and 59–69, then a block at 100–104 and a pair at 200–201. Casting a
 * stored byte to this type does no check. Any other number, such as 58 or 70, therefore becomes an
 * unnamed value: Enum.IsDefined reports false for it and ToString prints it as digits. Renumbering
 * a member changes what every stored byte holding the old number reads as.
 */
namespace Fenrevel.Panels.Configuration.PanelFlash {
    public enum PadDevicePointFunction : byte {
        Unused                               = 0,
        ConvNacGeneralPurpose                = 1,
        ConvNacAmsecoSync                    = 2,
        ConvNacGentexSync                    = 3,
        ConvNacSystemSensorSync              = 4,
        ConvNacWheelockSync                  = 5,
        ConvNacAuxConstant                   = 6,
        ConvNacAuxResettable                 = 7,
        ConvNacAuxDoorHolder                 = 8,
        ConvNacAuxDoorHolderLowAcDrop        = 9,
        ConvNacAuxAnsi                       = 10,
        ConvNacCityTie                       = 11,
        ConvNacReleaseSolenoid               = 12,
        AddressableDetectorPhoto             = 13,
        AddressableDetectorPhotoHeat         = 14,
        AddressableDetectorDuct              = 15,
        AddressableDetectorHeatFixed         = 16,
        AddressableDetectorHeatCombo         = 17,
        ContactInputPullStation              = 18,
        ContactInputWaterFlow                = 19,
        ContactInputSupervisory              = 20,
        ContactInputTamper                   = 21,
        ContactInputFireDrill                = 22,
        ContactInputTroubleMonitor           = 23,
        ContactInputAux                      = 24,
        ContactInputAbort                    = 25,
        ContactInputReleaseFollower          = 26,
        AddressableRelayGeneralPurpose       = 27,
        AddressableNacGeneralPurpose         = 28,
        AddressableZoneModule                = 29,
        AddressableSounderBase               = 30,
        AddressableRelayBase                 = 31,
        TriggerIOReversePolarity             = 32,
        TriggerIOReversePolarityNoTrouble    = 33,
        ContactInputReset                    = 34,
        ContactInputSilence                  = 35,
        AddressableNacReleaseSolenoid        = 36,
        AddressableRelayZoneTrouble          = 37,
        GeneralPurposeOutput                 = 38,
        ZoneTroubleOutput                    = 39,
        ContactInputFireAlarm                = 40,
        ContactInputDisableInputs            = 41,
        ContactInputDisableOutputs           = 42,
        ContactInputDisableInputsOutputs     = 43,
        ContactInputLampTest                 = 44,
        ConvSmoke                            = 45,
        ConvHeat                             = 46,
        ContactInputCoAlarm                  = 47,
        ContactInputCoSupervisory            = 48,
        ContactInputHvacRestart              = 49,
        AddressableRelayHvacShutdown         = 50,
        AddressableRelayResetFollower        = 51,
        ContactInputMedAlert                 = 52,
        ContactInputTornadoAlert             = 53,
        ContactInputProcessAlert             = 54,
        ContactInputSecurityAlert            = 55,
        ConvNacSounderBasePower              = 56,
        ConvNacGentexSyncWithT4              = 57,
        /// <summary>
        /// No member takes 58, so the run jumps from 57 to 59. Giving 58 to a new member leaves
        /// every existing number as it is, while inserting a member and renumbering the rest would
        /// not.
        /// </summary>
        SmokeControlOpenOnRelay              = 59,
        SmokeControlClosedOffRelay           = 60,
        ContactInputSmokeControlOnStatus     = 61,
        ContactInputSmokeControlOffStatus    = 62,
        ContactInputSmokeControlManualOverride = 63,
        ContactInputSmokeControlManualOpenOn = 64,
        ContactInputSmokeControlManualClosedOff = 65,
        SmokeControlOpenOnIndicator          = 66,
        SmokeControlClosedOffIndicator       = 67,
        SmokeControlNormalIndicator          = 68,
        SmokeControlFaultIndicator           = 69,

        /// <summary>
        /// Numbers 70–99 have no member. This block starts again at 100 and runs without gaps
        /// through 104.
        /// </summary>
        SplitModule                          = 100,
        SensorOnly                           = 101,
        SensorWithAsb                        = 102,
        SensorWithArb                        = 103,
        SensorWithDuctRelay                  = 104,

        /// <summary>
        /// These two reuse the names of members 50 and 51 with a Relay5 prefix and each number
        /// raised by 150 (50 + 150 = 200, 51 + 150 = 201). A test for AddressableRelayHvacShutdown
        /// therefore matches only 50, never 200.
        /// </summary>
        Relay5AddressableRelayHvacShutdown   = 200,
        Relay5AddressableRelayResetFollower  = 201,
    }
}
