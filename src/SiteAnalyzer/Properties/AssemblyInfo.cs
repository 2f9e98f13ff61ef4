[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("SiteAnalyzer.Tests")]
