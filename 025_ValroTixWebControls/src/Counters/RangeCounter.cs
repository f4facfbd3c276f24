/*
 * Stores a minimum and a maximum int for a range, set by the constructor and changeable later
 * through setters, with no check that the minimum is at most the maximum. The static constructor
 * runs ResourceLoader.EnsureLoaded before the first instance is built. The instance constructor
 * then calls Bootstrapper.Prime through ResetState, then InitializeInstance, and only after that
 * assigns the two bounds.
 */
namespace Counters
{
	internal partial class RangeCounter
	{
		private int minValue;
		private int maxValue;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int GetMinValue()
		{
			return minValue;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SetMinValue(int value)
		{
			minValue = value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int GetMaxValue()
		{
			return maxValue;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SetMaxValue(int value)
		{
			maxValue = value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public RangeCounter(int min, int max)
		{
			// Because the bounds are assigned after InitializeInstance, that call sees minValue
			// and maxValue still at 0 rather than the arguments. For example, new RangeCounter(5,
			// 10) holds 0 and 0 during that call, and moving the setters earlier would change what
			// it sees.
			ResetState();
			InitializeInstance(this);
			SetMinValue(min);
			SetMaxValue(max);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static RangeCounter()
		{
			InitializeRuntime();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool AlwaysTrue()
		{
			return true;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool AlwaysFalse()
		{
			return false;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ResetState()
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
