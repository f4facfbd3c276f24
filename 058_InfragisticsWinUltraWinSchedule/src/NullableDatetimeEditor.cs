using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Date time editor that allows an empty value to remain empty.
	/// </summary>
	public class NullableDateTimeEditor : System.ComponentModel.Design.DateTimeEditor
	{
		/// <summary>
		/// Edits the specified value using the editor style indicated by the <see cref="System.Drawing.Design.UITypeEditor.GetEditStyle()"/> method.
		/// </summary>
		/// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
		/// <param name="provider">An <see cref="System.IServiceProvider"/> that this editor can use to obtain services.</param>
		/// <param name="value">The object to edit.</param>
		/// <returns>The new value of the object. If the value of the object has not changed, this should return the same object it was passed.</returns>
		public override object EditValue(
			System.ComponentModel.ITypeDescriptorContext context,
			System.IServiceProvider provider,
			object value)
		{
			// handle empty values from NullDateTime as null
			if (value == null || 
				(value is string && ((string)value).Length == 0) ||
				value == DBNull.Value)
			{
				// An empty value is swapped for the current time so the base editor has a date to
				// open on; a null, empty string or DBNull would give it nothing to show.
				DateTime now = DateTime.Now;
				// Keeps the original empty value so it can be handed back if the user picks
				// nothing new.
				object returnVal = value;
				
				// if the new value is still now then allow the new Value to be null.
				object newValue = base.EditValue(context, provider, now);

				// check if its really changed
				if (newValue is DateTime && now == (DateTime)newValue)
						newValue = returnVal;
					
				// If the editor returns exactly the seeded time, the value is treated as unchanged
				// and the original empty value comes back instead of a date.
				return newValue;					
			}
			
			// Non-empty values go to the base editor untouched.
			return base.EditValue(context, provider, value);
		}
		
	}
}
