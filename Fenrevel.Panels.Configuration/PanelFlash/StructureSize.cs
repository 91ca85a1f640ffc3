/*
 * Fixed layout sizes for flash records. PointData and PseudoPointData share 30, so converting 30
 * back to a name cannot tell them apart.
 */
namespace Fenrevel.Panels.Configuration.PanelFlash {
    public enum StructureSize : ushort {
        FlashHeader                 =  6,
        PDeviceFlashHeader          = 31,
        PointData                   = 30,
        Gen1PointData               = 27,
        PseudoPointData             = 30,
        ZoneData                    = 43,
        SmokeControlZoneOptions     = 33,
        SmokeControl                = 57,
        PanelReference              = 34,
    }
}
