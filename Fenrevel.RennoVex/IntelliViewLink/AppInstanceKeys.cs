/*
 * Supplies the app instance key "IntelliViewLink", taken from the namespace name.
 */
namespace Fenrevel.RennoVex.IntelliViewLink
{
    public static class AppInstanceKeys
    {
        public static string Link { get; } = nameof(IntelliViewLink);
    }
}
