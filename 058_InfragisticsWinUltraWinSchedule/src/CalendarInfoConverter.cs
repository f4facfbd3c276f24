#region Using directives
using System;
using System.ComponentModel;

#endregion // Using directives

namespace Infragistics.Win.UltraWinSchedule
{
    /// <summary>
    /// Type converter for <see cref="UltraCalendarInfo"/>
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
	public class CalendarInfoConverter : ComponentConverter
	{
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CalendarInfoConverter"/> class.
        /// </summary>
        public CalendarInfoConverter()
            : base(typeof(UltraCalendarInfo))
		{

		}

		#endregion  Constructor

		#region Overrides

		#region GetPropertiesSupported

		/// <summary>
		/// Determines if the EventPropertyDescriptors should be supported
		/// </summary>
		/// <param name="context">Contextual information about the property being converted</param>
		/// <returns>Always returns false since this is a many level deep collection</returns>
		public override bool GetPropertiesSupported( ITypeDescriptorContext context )
		{
			// Returning false stops property grids from offering an expand box for this object,
			// whatever the context passed in. ComponentConverter would otherwise list its
			// properties, and the nested collections under them would each expand further.
			return false;
		}

		#endregion //GetPropertiesSupported

		#endregion  Overrides
	}
}
