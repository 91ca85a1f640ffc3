namespace Fenrevel.Core.Threads
{
    // The namespace the Fenrevel libraries import for their threading helpers; the code uses none
    // of them, so only the namespace is kept.
    internal static class NamespaceAnchor
    {
    }
}
