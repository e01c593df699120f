using System.Reflection;

[assembly: AssemblyTitle("RalviTix")]
[assembly: AssemblyProduct("RalviTix")]
[assembly: AssemblyVersion("1.0.0.0")]
