/*
 * Single SLC blink setting in one byte, with zero meaning Normal.
 */
namespace Fenrevel.Panels.Configuration.PanelFlash {
    public enum SlcBlinkOption : byte {
        Normal  = 0,
        Slow    = 1,
        Off     = 2,
    }
}
