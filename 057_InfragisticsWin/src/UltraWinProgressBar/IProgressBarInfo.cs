namespace Infragistics.Win.UltraWinProgressBar
{
	using System;
	using System.Windows.Forms;
	using Infragistics.Win;
	
	/// <summary>
	/// The IProgressBarInfo interface contains properties that characterize the 
	/// appearance and behavior of the UltraProgressBar
	/// </summary>
    public interface IProgressBarInfo 
	{
		/// <summary>
		/// Retrieves the Appearance object which contains formating attributes for the
		/// bar control </summary>
		AppearanceBase Appearance{ get; }
		/// <summary>
		/// Retrieves the Appearance object which contains formating attributes for the
		/// portion of the bar control that displays the progress indication </summary>
		AppearanceBase FillAppearance{ get; }
		/// <summary>
		/// Retrieves the minimum percentage value the UltraProgressBar is configured for.  
		/// This number will always be zero (0) and cannot be configured by the Developer</summary>
		int Minimum{ get; }
		/// <summary>
		/// Retrieves the maximum percentage value the UltraProgressBar is configured for</summary>
		int Maximum{ get; }
		/// <summary>
		/// Gets or sets the percentage to display in the ProgressBar.  By default this value is
		/// ranges from 0 to 100.</summary>
		/// <remarks>
		/// <para class="note"><b>Note: </b>You can modify the Minimum and Maximum properties if you 
		/// want to use a different scale for this property value but it must remain within the range 
		/// of -1,073,741,824 to 1,073,741,823 inclusive; Otherwise, an exception is thrown.  In addition,
		/// if you need parts of a percent, use a number which is greater than 100. 
		/// <br>For example: 
		/// <code>this.ultraProgressBar1.Minimum = 0;
		///	this.ultraProgressBar1.Maximum = 51200;
		///
		/// this.ultraProgressBar1.Value = this.ultraProgressBar1.Value + 2048;</code>
		///	Some percent calculations might depend upon whether or not the Minimum is set to 0 or not. </para>
		/// </remarks>
		int Value{ get; }
		/// <summary>
		/// Retrieves a string which will be displayed along with the percent text when the ShowLabel
		/// property is set to true. </summary>
		/// <remarks>
		/// The percent text and the text set to this property are delimited by a dash.
		/// For example: 25% - Copying To Sales Report. </remarks>
		string Label{ get; }
		/// <summary>
		/// This format string will determine how the percent text is formatted</summary>
		/// <remarks>
		/// <b>Format String</b> 
		/// <p>C - The format string is represented by one of the following values:
		/// <list type="bullet"
		/// <item>- '#' represents a numeric value which should be displayed.</item>
		/// <item>- '%' is a reserved characters that represents the percent value.</item>
		/// <item>- Any other character is considered a literal and will be inserted as is.</item>
		/// <example>
		/// "##0.##%"
		/// </example>
		/// </list>
		/// </p>
		/// </remarks>
		string PercentFormat{ get; }
		/// <summary>
		/// Retrieves a bool which indicates whether or the not the progress percentage is displayed</summary>
		bool ShowLabel{ get; }
		/// <summary>
		/// Indicates the orientation of the progress bar </summary>
		System.Windows.Forms.Orientation Orientation{ get; }
		/// <summary>
		/// Indicates the border style of the progress bar </summary>
		UIElementBorderStyle BorderStyle{ get; }
        /// <summary>
        /// Indicates the style of the progress bar </summary>
        ProgressBarStyle Style { get;  }

        /// <summary>
		/// Called by the UltraProgressBar control while rendering either the bar control
		/// or the portion of the bar that displays the progress indication.</summary>
		/// <param name="appearance">The appearance object passed is by reference and
		/// formatted to the appearance settings of the UltraProgressBar</param>
		/// <param name="requestedProps">To better tune this operation, this parameter
		/// indicates which properties of the object being resolved are are of interest. This
		/// is a performance optimization parameter and does not require that only the
		/// resolved properties indicated be set.</param>
        void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps);
		/// <summary>
		/// Called by the UltraProgressBar control while rendering either the bar control
		/// or the portion of the bar that displays the progress indication.</summary>
		/// <param name="appearance">The appearance object passed is by reference and
		/// formatted to the appearance settings of the UltraProgressBar</param>
		/// <param name="requestedProps">To better tune this operation, this parameter
		/// indicates which properties of the object being resolved are are of interest. This
		/// is a performance optimization parameter and does not require that only the
		/// resolved properties indicated be set.</param>
        void ResolveFillAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps);
		/// <summary>
		/// A System.IFormatProvider instance that provides contextual format information for
		/// formatting the percent text.
		/// For more info see FormatInfo in Help.
		/// </summary>
		System.IFormatProvider FormatInfo { get; }

        /// <summary>
        /// Gets the width of the segment when the <see cref="Style"/> for the progress bar is set to a member 
        /// of the <see cref="ProgressBarStyle"/> enumeration with a 'Segmented' value.
        /// </summary>
        int SegmentWidth { get; }
    }

		

}
