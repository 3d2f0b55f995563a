using System.Reflection;
using System.Runtime.CompilerServices;

// Read by AppConfig.AssemblyInfo: the company and product name form the data folder, the version is
// shown at start.
[assembly: AssemblyTitle("RGStation")]
[assembly: AssemblyCompany("RGStation")]
[assembly: AssemblyProduct("RGStation")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("RGStation.Tests")]
