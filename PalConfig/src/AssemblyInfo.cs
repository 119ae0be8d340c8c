using System.Reflection;

[assembly: AssemblyTitle("PalConfig")]
[assembly: AssemblyDescription("The handheld's settings: menu, application list and Pal field layouts.")]
[assembly: AssemblyCopyright("Copyright © Velrara Mobile")]
[assembly: AssemblyVersion("1.0.0.0")]
