// The host program reads the engine stand-in's state for its "show" command.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo ("Example")]
