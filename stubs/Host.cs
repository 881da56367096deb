// The Player program (the engine's host) reads the objects' parts directly.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Player")]
