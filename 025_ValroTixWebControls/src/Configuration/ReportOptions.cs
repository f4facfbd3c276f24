/*
 * Holds a report title and a start and end index behind plain get and set methods, with no checks
 * between them, so an end index below the start index is stored as given. The static constructor
 * runs ResourceLoader.EnsureLoaded once for the type, before the first instance is built. Each
 * constructor call then runs Bootstrapper.Prime through LoadConfiguration and passes the new
 * object to InitializeInstance. Every method is marked NoInlining, so the JIT keeps each one as a
 * separate call.
 */
namespace Configuration
{
	internal partial class ReportOptions
	{
		private string title;
		/// <summary>
		/// Both indexes are plain ints with no range check and stay 0 until set, so a fresh
		/// instance reports the range 0 to 0.
		/// </summary>
		private int startIndex;
		private int endIndex;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string GetTitle()
		{
			return title;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SetTitle(string value)
		{
			title = value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int GetStartIndex()
		{
			return startIndex;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SetStartIndex(int value)
		{
			startIndex = value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int GetEndIndex()
		{
			return endIndex;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SetEndIndex(int value)
		{
			endIndex = value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ReportOptions()
		{
			// LoadConfiguration runs first, then InitializeInstance receives the object while its
			// fields are still at their defaults: a null title and zero indexes.
			LoadConfiguration();
			InitializeInstance(this);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static ReportOptions()
		{
			InitializeRuntime();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool AlwaysTrue()
		{
			// Returns a constant that never depends on any state.
			return true;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool AlwaysFalse()
		{
			return false;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void LoadConfiguration()
		{
			global::Bootstrap.Bootstrapper.Prime();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void InitializeRuntime()
		{
			global::Resources.ResourceLoader.EnsureLoaded();
		}
	}
}
