using System.Reflection;

[assembly: AssemblyTitle("DeskInfo.App")]
[assembly: AssemblyProduct("데스크인포")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("DeskInfo.Tests")]
