using System.Reflection;

[assembly: AssemblyCompany("RALVEREL")]
[assembly: AssemblyProduct("FileRALVEREL")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
