/*
 * Numbers the panel models contiguously from 0x0 to 0x1A, 27 members in all. Zero is Unknown, so a
 * default or unset value reads as Unknown, and casting any number above 0x1A gives no named model.
 */
namespace Fenrevel.Panels.Configuration
{
    public enum PanelModelId
    {
        Unknown   = 0x0,
        JfsIP60   = 0x1,
        JfsIP127  = 0x2,
        JfsIP4000 = 0x3,
        Pfc6075   = 0x4,
        Pfc6075R  = 0x5,
        Pfc6030   = 0x6,
        Pfc6006   = 0x7,
        Pfc6127   = 0x8,
        Pfc6127R  = 0x9,
        Pfc6200   = 0xa,
        Pfc6500   = 0xb,
        Pfc6500R  = 0xc,
        Pfc6800   = 0xd,
        Pfc4064   = 0xe,
        P100      = 0xf,
        P200      = 0x10,
        P300      = 0x11,
        P400      = 0x12,
        P400R     = 0x13,
        Afc50      = 0x14,
        Afc100     = 0x15,
        Afc1000     = 0x16,
        Ipa60      = 0x17,
        Ipa100     = 0x18,
        Ipa4000    = 0x19,
        Arc100     = 0x1A
    }
}
