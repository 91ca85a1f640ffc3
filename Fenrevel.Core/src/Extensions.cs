namespace Fenrevel.Core.Extensions
{
    // The namespace the Fenrevel libraries import for their extension methods; the methods they
    // use live in namespace Fenrevel.
    internal static class NamespaceAnchor
    {
    }
}
