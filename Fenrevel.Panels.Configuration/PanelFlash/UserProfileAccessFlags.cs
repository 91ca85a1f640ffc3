/*
 * Rights a user profile holds, one bit each in a 64-bit word, on bits 0x0001 through 0x4000 with
 * none shared. Granting all fifteen gives 0x7FFF, and granting only the thirteen listed before the
 * summary below gives 0x1FFF.
 */
using System;

namespace Fenrevel.Panels.Configuration.PanelFlash {
    [Flags]
    public enum UserProfileAccessFlags : ulong {
        Reset             = 0x0000000000000001,
        Silence           = 0x0000000000000002,
        Acknowledge       = 0x0000000000000004,
        FireDrill         = 0x0000000000000008,
        ReviewHistory     = 0x0000000000000010,
        EnableDisable     = 0x0000000000000020,
        SetDateTime       = 0x0000000000000040,
        WalkTest          = 0x0000000000000080,
        Tools             = 0x0000000000000100,
        Programming       = 0x0000000000000200,
        DataTransfer      = 0x0000000000000400,
        PcConnect         = 0x0000000000000800,
        /// <summary>
        /// This has a bit of its own, so PcConnect and PcConnectSupervised can be set apart or
        /// together, which reads 0x1800.
        /// </summary>
        PcConnectSupervised = 0x0000000000001000,
        /// <summary>
        /// Rights other parts of the program test for, each on a bit no other member uses.
        /// </summary>
        ALLOWED_FOR_REMOTE2_APPLICATION = 0x0000000000002000,
        ALLOWED_FOR_PANELBUS = 0x0000000000004000,
    }
}
