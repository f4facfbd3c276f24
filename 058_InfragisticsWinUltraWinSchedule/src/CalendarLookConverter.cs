#region Using directives

using System;
using Microsoft.Win32;
using System.ComponentModel;
using System.ComponentModel.Design;

#endregion

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Type converter for the UltraCalendarLook object that prevents
	/// its properties from being expanded in a property grid.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class CalendarLookConverter : ComponentConverter
	{
		/// <summary>
		/// Initializes the converter for the UltraCalendarLook type.
		/// </summary>
		public CalendarLookConverter() : base(typeof(UltraCalendarLook))
		{
		}




		/// <summary>
		/// To avoid showing the base class properties, override to returns that GetPropertiesSupported is false.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public override bool GetPropertiesSupported( ITypeDescriptorContext context)
		{
			// Returning false for every context makes the property grid show the look object as a
			// single uneditable-by-expansion row; the property descriptors from ComponentConverter
			// still exist but the grid never asks for them.
			return false;
		}
	}
}
