using System;
using System.Resources;
using System.Text;

using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Utility class for retrieving localized resource strings of the Infragistics.Win.UltraWinSchedule assembly. To retrieve strings from this class, please use the SR.GetString method.
	/// </summary>
	/// <remarks>
	/// <p class="body"> This class provides an alternative to using the System.Resources.ResourceManager
	/// class to retrieve the strings stored in the resource assembly for localized String
	/// resources.  The implementation differs from ResourceManager by first checking to see if
	/// the user has an assembly in their app's bin folder that contains the localized string
	/// resource.  If they don't then we default to the one used for Microsoft's common language 
	/// runtime culture specific assembly resolution. This allows us to ship subsequent releases
	/// of our product with only the fallback/neutral assembly WITHOUT internationalized resources. 
	/// Customers would then contact us to get one of our PlugIn PowerPacks which provide just our 
	/// internationalized resource assemblies that we ship for all releases.  The user can then add
	/// these assemblies to their application bin folder for correct string localization. </p>
	/// </remarks>
	public class Resources
	{
		// constructor
		private Resources() {}
	
		// holds the customizer implementation of this class
		/// <summary>
		/// Returns the <b>ResourceCustomizer</b> that is loaded automatically from any satellite dlls
		/// that are available by the <b>CultureInfo</b> that is associated with the current thread.
		/// </summary>
		/// <seealso cref="SR.GetString( Enum, Object[] ) Method"/>
		/// <seealso cref="Infragistics.Shared.ResourceCustomizer"/>
		/// <seealso cref="System.Globalization.CultureInfo"/>
		public static ResourceCustomizer Customizer { get { return global::ResourceCustomizerLocator.Customizer; } }
	}
}
