/*
 * Names the type code carried by each flash record, stored as a ushort. The codes sit in bands:
 * single digits and 10, then a band from 100, then a band from 200. Some codes inside these bands,
 * such as 103 and 111, have no name. Casting a stored code to this enum succeeds even when no
 * member matches, so an unknown code passes through without an error.
 */
namespace Fenrevel.Panels.Configuration.PanelFlash
{
    public enum FlashDataType : ushort
    {
        /// <summary>
        /// Zero is the default value of the enum, so an unset code reads as Erased.
        /// </summary>
        Erased               = 0,
        Option               = 1,
        Progress             = 2,
        SoftwareAndVersion   = 10,
        Ethernet             = 100,
        MacAddress           = 101,
        EmailAccount         = 102,
        SystemOptions        = 104,
        UserProfile          = 105,
        Zone                 = 106,
        JobDetails           = 107,
        ZoneAssignmentPool   = 108,
        EmailReporting       = 109,
        CrossZone            = 110,
        EmailReminder        = 112,
        SmokeControl         = 113,
        Keypad               = 200,
        PowerSupply          = 201,
        SlcLoop              = 202,
        Dialer               = 203,
        ClassACard           = 204,
        Psn1000PowerSupply   = 205,
        Pfc6500PowerSupply   = 206,
        IPDialer             = 207,
        Drv50                = 208,
        Rly5                 = 209,
        Led16                = 210,
        Fcb1000              = 211,
        Spg1000              = 212,
        Fib1000              = 213,
        Pfc6006Smp           = 214,
        Gen2SlcLoop          = 215,
        Mc1000HostSide       = 216,
        Mc1000ClientSide     = 217,
        Pfc4064Conv          = 218,
        Idc6Conv             = 219,
        ProgrammableBoardRelay     = 220,
        OemCodeOptions        = 221,
        ProgrammableEols      = 222,
        NetworkDefinition     = 223,
        UserBuildingAccess    = 224,
        ZoneBuildingReference = 225,
        NetworkAnnunciator    = 226,
        PseudoPoint           = 227,
        Nce1000               = 228,
        DialerAccountPanelMask = 229,
        IPDialerAccountPanelMask = 230,
        Ncf1000               = 231,

        /// <summary>
        /// 0xFFFF, with every bit set, is named Blank and sits well apart from every other code.
        /// </summary>
        Blank                = ushort.MaxValue
    }
}
