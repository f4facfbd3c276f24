/// <summary>
/// Holds the base resource name as a compile-time constant string.
/// </summary>
internal class AssemblyRef
{
	public const string BaseResourceName = "Infragistics.Shared.strings";
}
