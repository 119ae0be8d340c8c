using System.Reflection;

[assembly: AssemblyTitle("Pal Communicator")]
[assembly: AssemblyDescription("Transfers Pal data, settings and installs between the PC and a docked handheld.")]
[assembly: AssemblyCopyright("Copyright © Velrara Mobile")]
[assembly: AssemblyVersion("1.0.0.0")]
