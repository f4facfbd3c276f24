using System.Resources;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using Infragistics.Shared;

namespace Infragistics.Win
{
    /// <summary>
    /// Class which provides access to the NetAdvantage resources.
    /// </summary>
    /// <seealso cref="Resources.Customizer"/>
    [ComVisible( false )]
    public sealed class Resources
    {
        /// <summary>
        /// Private constructor to prevent creation
        /// </summary>
		private Resources()
		{
        }

        #region Public

        #region Customizer
        /// <summary>
        /// <p class="body">Accesses the single instance of the <see cref="ResourceCustomizer"/> class.</p>
        /// <p class="body">Use this property to modify string resources used by NetAdvantage.</p>
        /// </summary>
        public static ResourceCustomizer Customizer
		{
			// Returns the one shared customizer held by the global locator. This class cannot be
			// instantiated.
			get
			{
                return global::ResourceCustomizerLocator.Customizer;
            }
        }
        #endregion //Customizer

        #endregion //Public
    }
}
