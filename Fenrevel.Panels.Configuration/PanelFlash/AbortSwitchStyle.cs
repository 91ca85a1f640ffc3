/*
 * Names the abort switch style kept in one byte; None is zero.
 */
namespace Fenrevel.Panels.Configuration.PanelFlash
{
    public enum AbortSwitchStyle : byte
    {
        None = 0,
        Iri  = 1,
        Uli  = 2,
        Nyc  = 3,
        Ahj  = 4
    }
}
