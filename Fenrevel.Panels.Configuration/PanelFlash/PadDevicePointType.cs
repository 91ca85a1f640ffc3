namespace Fenrevel.Panels.Configuration.PanelFlash {
    /// <summary>
    /// Byte stored per device point to select its hardware type. Zero marks the point as unused,
    /// and types run densely from 1 to 26. Changing an existing number changes how stored records
    /// are read.
    /// </summary>
    public enum PadDevicePointType : byte {
        Unused            =  0,
        Pad100Pd          =  1,
        Pad100Hd          =  2,
        Pad100Cd          =  3,
        Pad100Phd         =  4,
        Pad100PhdSplit    =  5,
        Pad100Pcd         =  6,
        Pad100PcdSplit    =  7,
        Pad100Phcd        =  8,
        Pad100PhcdSplit   =  9,
        Pad100Dd          = 10,
        Pad100Sim         = 11,
        Pad100Rm          = 12,
        Pad100Nac         = 13,
        Pad100TrtiSplit   = 14,
        Pad100TrtiClaSplit= 15,
        Pad100DimSplit    = 16,
        Pad100DimCla      = 17,
        Pad100OroiSplit   = 18,
        Pad100ZmSplit     = 19,
        Pad100ZmCla       = 20,
        Pad100Led         = 21,
        Pad100LedKSplit   = 22,
        Pad100SmSplit     = 23,
        Pad100Rb          = 24,
        Pad100Sb          = 25,
        Pad100Ddr         = 26,
        /// <summary>
        /// Names other parts of the program use for other devices' points; no type stored by these
        /// panels has them, so each takes a number no other member uses.
        /// </summary>
        DrillInput        = 250,
        DrillSelect       = 251,
        placeIn1DigOut5LED11 = 252,
        placeIn1rPLED1    = 253,
    }
}
