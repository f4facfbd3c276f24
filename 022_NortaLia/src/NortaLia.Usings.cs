// The global files (Module1, SellazaAct7FW, the note and history tables) see the tables of namespace NortaLia.
global using NortaLia;

using System.Runtime.CompilerServices;

// The table bridge example and the tests drive the internal classes as the native entry points do.
[assembly: InternalsVisibleTo("TableBridge")]
[assembly: InternalsVisibleTo("022_NortaLia.Tests")]

// The host SDK's configuration namespace, named by a using of SellazaActivityListSplit; none of its types is used.
namespace Act.Shared.Config { }
