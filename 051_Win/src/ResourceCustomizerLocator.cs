using Infragistics.Shared;

/// <summary>
///  This class represents a ResourceCustomizer instance that is intended to be accessed from 
///	anywhere in the control.  The customizer instance is not marked public to discourage clients 
///	from calling SetCustomizedString, etc. on it (because it represents the single shared instance).
/// </summary>
internal class ResourceCustomizerLocator
{
	/// <summary>
	/// Created once when the type is first used and shared by all callers, so customized strings
	/// apply everywhere in the control.
	/// </summary>
	internal static readonly ResourceCustomizer Customizer = new ResourceCustomizer();
}
