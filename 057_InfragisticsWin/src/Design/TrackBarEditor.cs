using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Infragistics.Shared;

namespace Infragistics.Win.Design
{
    /// <summary>
    /// Provides the base UI Type Editor implementation which displays a TrackBar to control the value.
    /// </summary>
    [ComVisible(false)]
    public class TrackBarEditor : UITypeEditor
	{
		private TrackBarEditorControl editorControl = null;
		private ITypeDescriptorContext editContext = null;
		private IServiceProvider serviceProvider = null;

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
		/// Edits the value of an object.
		/// </summary>
		/// <param name="context">The type context.</param>
		/// <param name="provider">The service provider.</param>
		/// <param name="value">The object reference to be edited.</param>
		/// <returns>A new object reference if modified or the original object if not.</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (null == provider)
			{
				return value;
			}

			IWindowsFormsEditorService service = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
			if (null == service)
			{
				return value;
			}

			// Stored only for the duration of the edit so overrides can read Context and
			// ServiceProvider; both are cleared before returning.
			this.serviceProvider = provider;
			this.editContext = context;

			// The control is rebuilt on every edit and disposed afterwards, so CurrentValue is -1
			// outside an edit.
			this.editorControl = new TrackBarEditorControl(this.PaintPreviewSupported);

			EventHandler cancelledHandler = new EventHandler(OnEditCancelled);
			EventHandler valueChangeHandler = new EventHandler(OnValueChanged);
            PaintEventHandler paintPreviewHandler = new PaintEventHandler(OnPaintPreview);

            this.editorControl.EditCancelled += cancelledHandler;
            this.editorControl.ValueChanged += valueChangeHandler;
            this.editorControl.PaintPreview += paintPreviewHandler;

			//Give our derived class a chance to change the range of the trackbar
			this.InitializeTrackBar(this.editorControl.TrackBar);

			// Convert.ToInt32 throws for null or non-numeric values rather than returning the
			// value unchanged.
			int intValue = System.Convert.ToInt32(value);
			// Out-of-range values are clamped into the track bar range; for a range of 0 to 100,
			// 150 becomes 100 and -5 becomes 0.
			this.editorControl.Value = Math.Max(Math.Min(this.editorControl.TrackBar.Maximum, intValue), this.editorControl.TrackBar.Minimum);

			// For some reason when we used this.editorControl.ShowDialog() the event
			// wasn't getting called when the user finished editing the value and closed
			// the dropdown.
			//
			service.DropDownControl(this.editorControl);

            // Handlers are removed before disposal so no callback reaches this editor after the
            // edit ends.
            this.editorControl.EditCancelled -= cancelledHandler;
            this.editorControl.ValueChanged -= valueChangeHandler;
            this.editorControl.PaintPreview -= paintPreviewHandler;
            
			// Read before Dispose, since the control is unusable afterwards.
			if (this.editorControl.Cancelled == false)
				value = this.editorControl.Value;

			this.editorControl.Dispose();
			this.editorControl = null;

			this.serviceProvider = null;
			this.editContext = null;

			return value;
		}
		#endregion // EditValue

		#region CurrentValue
		/// <summary>
		/// Gets the current value for the track bar.
		/// </summary>
		protected int CurrentValue
		{
			get 
			{ 
				// -1 means no edit is in progress and is not a track bar value.
				if (null == this.editorControl)
					return -1;

				return this.editorControl.Value; 
			}
		}
		#endregion // CurrentValue

		#region Context
		/// <summary>
		/// This is the type descriptor content set when EditValue was invoked
		/// </summary>
		protected ITypeDescriptorContext Context
		{
			get { return this.editContext; }
		}
		#endregion // Context

		#region ServiceProvider
		/// <summary>
		/// This is the ServiceProvider passed to EditValue
		/// </summary>
		protected IServiceProvider ServiceProvider
		{
			get { return this.serviceProvider; }
		}
		#endregion // ServiceProvider

        #region PaintPreviewSupported

        /// <summary>
        /// Determines whether the editor's paint preview area is shown.
        /// </summary>
        protected virtual bool PaintPreviewSupported
        {
            get
            {
                return true;
            }
        }

        #endregion //PaintPreviewSupported

        #region InitializeTrackBar
        /// <summary>
		/// Allows the owner of this class to customize the track bar before it is
		/// used in the editor.
		/// </summary>
		/// <param name="trackBar">The TrackBar to be used in the editor.</param>
		protected virtual void InitializeTrackBar(TrackBar trackBar)
		{
		}
		#endregion // InitializeTrackBar

		#region OnEditCancelled
		/// <summary>
		/// Override this method to be notified when the Edit has been cancelled. For example,
		/// when the user presses the Escape key.
		/// </summary>
		protected virtual void OnEditCancelled(object sender, EventArgs e)
		{
		}
		#endregion // OnEditCancelled

		#region OnValueChanged
		/// <summary>
		/// Override this method to be notified when the value in the track bar changes.
		/// </summary>
		/// <param name="sender">The object sending the event.</param>
		/// <param name="e">The event arguments.</param>
		protected virtual void OnValueChanged(object sender, EventArgs e)
		{
		}
		#endregion // OnValueChanged

		#region OnPaintPreview
		/// <summary>
		/// Override this method to paint the preview in the paint preview area.
		/// This event is raised when it needs to be painted and the GetPaintValueSupported
		/// method has returned false for the given value.
		/// </summary>
		/// <param name="sender">The object sending the event.</param>
		/// <param name="e">The paint event arguments.</param>
		protected virtual void OnPaintPreview(object sender, PaintEventArgs e)
		{
		}
		#endregion // OnPaintPreview
	}
}
