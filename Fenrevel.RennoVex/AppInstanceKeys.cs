/*
 * Supplies fixed string keys for the studio and client application instances.
 */
namespace Fenrevel.RennoVex
{
    public static class AppInstanceKeys
    {

        public static string Studio { get; } = "RennoVexStudio";
        public static string Client { get; } = "RennoVexClient";

    }
}
