using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("FDI Data Provider")]
[assembly: AssemblyDescription("FDI Data Provider")]
[assembly: AssemblyCompany("Velledex Process Management")]
[assembly: AssemblyProduct("AMSUI.UIP.DPI.FDI")]
[assembly: AssemblyCopyright("Velledex Process Management")]
[assembly: AssemblyCulture("")]

[assembly: AssemblyVersion("1.0.10.0")]
