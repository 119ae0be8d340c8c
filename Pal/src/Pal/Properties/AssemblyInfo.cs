using System.Reflection;

[assembly: AssemblyTitle("Pal")]
[assembly: AssemblyDescription("Collects data on the handheld, field by field, into delimited files.")]
[assembly: AssemblyCopyright("Copyright © Velrara Mobile")]
[assembly: AssemblyVersion("1.0.0.0")]
