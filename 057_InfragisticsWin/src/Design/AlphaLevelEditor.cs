using System;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using Infragistics.Shared;
using System.Runtime.InteropServices;

namespace Infragistics.Win.Design
{
    /// <summary>
    /// A <see cref="UITypeEditor"/> for UltraGrid <see cref="Appearance"/> AlphaLevel property.
    /// </summary>
    [ComVisible(false)]
    public class AlphaLevelEditor : UITypeEditor
	{
		private IWindowsFormsEditorService					edSvc;
		private AlphaLevelEditorForm						alphaLevelEditorForm;
		/// <summary>
		/// -1 means no level was chosen; EditValue only changes the value when this is above -1.
		/// </summary>
		private short										selectedAlphaLevel = -1;

		#region GetEditStyle

		/// <summary>
		/// Gets the edit style for this type editor.
		/// </summary>
		/// <param name="context">The type context.</param>
		/// <returns>The edit style for this editor.</returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		#endregion // GetEditStyle

		#region EditValue

		/// <summary>
		/// Edits the alpha level.
		/// </summary>
		/// <param name="context">The type context.</param>
		/// <param name="provider">The service provider.</param>
		/// <param name="value">The object reference to be edited.</param>
		/// <returns>A new object reference if modified or the original object if not.</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (context != null && context.Instance != null && provider != null)
			{
				this.edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

				if (this.edSvc == null)
					return value;

				// value is not null-checked here, so a null value throws a NullReferenceException;
				// non-short values are returned unchanged.
				if (value.GetType() == typeof(short))
				{
					this.selectedAlphaLevel = -1;
					this.alphaLevelEditorForm = new AlphaLevelEditorForm((short)value);
					// Not a top-level window, because it is hosted inside the property grid's
					// drop-down.
					this.alphaLevelEditorForm.TopLevel = false;
					this.alphaLevelEditorForm.OnAlphaLevelChanged += new AlphaLevelEditorForm.OnAlphaLevelChangedEventHandler(OnAlphaLevelChanged);

					// Show the editor in the drop down.
					this.edSvc.DropDownControl(this.alphaLevelEditorForm);

					// If a level was selected, set the value.
					if (this.selectedAlphaLevel > -1)
						value = this.selectedAlphaLevel;
				}
			}

			return value;
		}
		#endregion // EditValue

		#region PaintValue

        /// <summary>
        /// Determines if this instance supports painting.
        /// </summary>
        /// <param name="context">The type context.</param>
        /// <returns>True if the sub class supports painting, false if not.</returns>
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return false;
        }

        #endregion // PaintValue

        private void OnAlphaLevelChanged(object sender, AlphaLevelEditorForm.AlphaLevelChangedEventArgs e)
        {
            // Only records the latest level; it is applied after the drop-down closes.
            this.selectedAlphaLevel = e.AlphaLevel;
        } // OnAlphaLevelChanged

	}
}
