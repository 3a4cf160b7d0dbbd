using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("TrackIt Exporter")]
[assembly: AssemblyVersion("1.0.0.0")]
// CommandLine and XmlInteraction are internal.
[assembly: InternalsVisibleTo("MIMENIX.Tests")]
