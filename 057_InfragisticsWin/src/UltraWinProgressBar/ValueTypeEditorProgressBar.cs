#region Using directives

using System;
using System.Runtime.InteropServices;
using Infragistics.Win.Design;
using Infragistics.Win.UltraWinProgressBar;

#endregion // Using directives

namespace Infragistics.Win.UltraWinProgressBar
{
    #region UltraProgressBarDesigner

	/// <summary>
	/// Summary description for UltraProgressBarDesigner.
	/// </summary>
	public class UltraProgressBarDesigner : Infragistics.Win.UltraControlDesigner
	{
	    #region OnSetComponentDefaults

		/// <summary>
		/// Sets the default load and text values of the object
		/// </summary>		
		public override void OnSetComponentDefaults() 
		{
			// The base defaults are applied first so the placeholder text set below is not
			// overwritten by them.
			base.OnSetComponentDefaults();

			if ( this.Control != null && this.Control is UltraProgressBar )
				this.Control.Text = "[Formatted]";
		}
		#endregion // OnSetComponentDefaults
    }

    #endregion // UltraProgressBarDesigner

    #region ProgressBarValueTypeEditor

	/// <summary>
	/// Type editor used for the UltraProgressBar.Value property.
	/// </summary>
	[ComVisible(false)]
	public class ProgressBarValueTypeEditor : Design.TrackBarEditor
	{
		#region Base class overrides

		#region PaintPreviewSupported

		/// <summary>
		/// If false is returned, then a default text representation will
		/// be used via ToString.
		/// </summary>
		protected override bool PaintPreviewSupported { get { return false; } }

		#endregion PaintPreviewSupported

		#region InitializeTrackBar

		/// <summary>
		/// This method can be used to perform further initialization of the trackbar.
		/// Sets the range of the trackbar to the Minimum and Maximum of the progress bar.
		/// </summary>
		protected override void InitializeTrackBar(System.Windows.Forms.TrackBar trackBar)
		{
			base.InitializeTrackBar(trackBar);

			if (this.Context == null)
				return;

			// Only an instance exposing IProgressBarInfo supplies a range; any other instance
			// keeps whatever range the base initialization gave the trackbar.
			IProgressBarInfo PbAttrsSource = this.Context.Instance as IProgressBarInfo;

			if (null == PbAttrsSource)
				return;

			trackBar.SetRange(PbAttrsSource.Minimum, PbAttrsSource.Maximum);
		}
		#endregion // InitializeTrackBar

		#endregion // Base class overrides
	}
	#endregion ProgressBarValueTypeEditor
}
