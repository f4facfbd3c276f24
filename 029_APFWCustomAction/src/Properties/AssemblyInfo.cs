using System.Runtime.CompilerServices;

// The tests call the rule action's internal entry points and its dialog as the native caller does.
[assembly: InternalsVisibleTo("029_APFWCustomAction.Tests")]
