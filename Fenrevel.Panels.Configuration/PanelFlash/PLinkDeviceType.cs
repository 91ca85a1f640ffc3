namespace Fenrevel.Panels.Configuration.PanelFlash
{
    /// <summary>
    /// Device type codes as stored in one byte. The values are not continuous: 0x1d to 0x1f have no
    /// member, and codes below 0x3 are not defined here.
    /// </summary>
    public enum PLinkDeviceType : byte
    {
        LcdAnnunciator2X16  = 0x3,
        FenrevelDact          = 0x4,
        SlcLoop             = 0x5,
        PwrSupply           = 0x6,
        ClassACard          = 0x7,
        Ca6500ClassACard    = 0x8,
        LcdAnnunciator4X40  = 0x9,
        Psn1000PowerSupply  = 0x0a,
        Pfc6500IntPowerSupply = 0x0b,
        IPDialer            = 0x0c,
        Drv50               = 0x0d,
        Rly5                = 0x0e,
        Led16               = 0x0f,
        Fcb1000             = 0x10,
        Spg1000             = 0x11,
        Fib1000             = 0x12,
        Pfc6006Smp          = 0x13,
        Gen2SlcLoop         = 0x14,
        Mc1000HostSide      = 0x15,
        Mc1000ClientSide    = 0x16,
        InsPv               = 0x17,
        AesInterface        = 0x18,
        Pfc4064IntPowerSupply = 0x19,
        ConvIdc6              = 0x1a,
        LcdAnnunciator4X20  = 0x1b,
        Ud2000Dact          = 0x1c,
        PseudoPoint         = 0x20,
        Nce1000             = 0x21,
        Ncf1000             = 0x22,
        /// <summary>
        /// Names other parts of the program use; no device type stored by these panels has them,
        /// so each takes a code no other member uses.
        /// </summary>
        DevReserved         = 0x0,
        PadSystem           = 0xfd,
        EtherNetIp          = 0xfe
    }
}
