using System.Reflection;

[assembly: AssemblyTitle("Moda application")]
[assembly: AssemblyVersion("1.0.*")]
