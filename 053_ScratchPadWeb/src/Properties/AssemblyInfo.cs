using System.Runtime.CompilerServices;

// The tests drive the address book, the export settings and the pad's persistence as the program joins them.
[assembly: InternalsVisibleTo("053_ScratchPadWeb.Tests")]

// The Outlook integration's namespace that WebExportService imports; none of its types is used.
namespace Act.Outlook.Service.Web.Domain { }
