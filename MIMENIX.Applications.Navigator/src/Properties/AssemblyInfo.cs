using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("MIMENIX Navigator")]
[assembly: AssemblyProduct("Navigator")]
[assembly: AssemblyVersion("1.0.0.0")]
// PathFinder's test setters are internal.
[assembly: InternalsVisibleTo("MIMENIX.Tests")]
