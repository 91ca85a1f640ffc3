// Stands in for the native comms library that the mixed-mode Fenrevel.Comms assembly (008) is built
// on. Native types are private to that assembly in the original, so here they are internal and only
// Fenrevel.Comms sees them; that keeps their names (Fenrevel.Network.ObjectType and the like) from
// clashing with the managed ones in Fenrevel.Network.Native.
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Fenrevel.Comms")]

// The version every device of the in-process network reports in its version reply.
[assembly: AssemblyVersion("1.0.0.0")]
