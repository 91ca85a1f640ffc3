/*
 * Chooses Ping's wording: Panel reads "panel", and any other value reads "audio device".
 */
namespace Fenrevel.RennoVex.Core.Diagnostics
{
    public enum DiagnosticTarget
    {
        Panel,
        Audio,
    }
}
