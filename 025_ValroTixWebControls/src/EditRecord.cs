/*
 * Gives the EditRecord page untyped helpers that cast object arguments to the expected types, then
 * compare strings or read a field's descriptor and its name.
 */
namespace ValroTix.Web.Controls
{
	public partial class EditRecord : Act.Web.Framework.Page
	{
		private sealed partial class ComparisonHelpers
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool StringEquals(object left, object right)
			{
				// Compares by string value, not by reference; two nulls are equal, and a
				// non-string argument throws InvalidCastException.
				return (string)left == (string)right;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object GetFieldDescriptor(object fieldProperties)
			{
				return ((ValroTix.Core.ExtendedFieldProperties)fieldProperties).FieldDescriptor;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object GetDescriptorName(object descriptor)
			{
				// Chained after GetFieldDescriptor, this returns a field's descriptor name; an
				// argument of the wrong type throws InvalidCastException.
				return ((Act.Framework.Database.DescriptorBase)descriptor).Name;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void InitializeRuntime()
			{
				global::Resources.ResourceLoader.EnsureLoaded();
			}
		}
	}
}
