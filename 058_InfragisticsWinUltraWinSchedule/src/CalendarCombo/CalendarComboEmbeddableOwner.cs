#region Using Directives

using System;
using Infragistics.Win;
using Infragistics.Shared;
using System.Drawing;      
using System.Windows.Forms;
using ActTrace = Act.Shared.Diagnostics.Trace;
using ActTraceCategory = Act.Shared.Diagnostics.TraceCategory;

#endregion Using Directives

namespace Infragistics.Win.UltraWinSchedule.CalendarCombo
{
    /// <summary>
    /// CalendarComboEmbeddableOwner
    /// </summary>
    public class CalendarComboEmbeddableOwner : EmbeddableEditorOwnerBase
    {
        #region Private Variables

        /// <summary>
        /// The UltraWinSchedule.CalendarCombo.UltraCalendarCombo control.
        /// </summary>
        protected UltraCalendarCombo control;

        /// <summary>
        /// The CalendarComboEditor associated with the control.
        /// </summary>
        protected CalendarComboEditor embeddableEditor;

        #endregion Private Variables

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CalendarComboEmbeddableOwner"/> class.
        /// </summary>
        /// <param name="control">UltraCalendarCombo</param>
        public CalendarComboEmbeddableOwner(UltraCalendarCombo control)
        {
            // A null control is rejected at once because every override reads from it.
            if ( null == control )
                throw new ArgumentException(SR.GetString("LE_V2_Exception_133"));   // "A UltraCalendarCombo must be provided for the owner control."
            
            this.control = control;
            // The editor is read from the control here, so the control's editor must already exist
            // when this owner is built.
            this.embeddableEditor = this.control.Editor as CalendarComboEditor;
        }
        #endregion Constructors

        #region GetDataType

        /// <summary>
        /// Called by the editor engine to find out the data type of the control's editor. A CalendarCombo's data type
        /// can be DateTime (fixed type) or user defined (can be any type).
        /// </summary>
        /// <returns>Returns the Type of the Object that the inputArea is meant to display/edit.</returns>
		public override Type GetDataType(object ownerContext)
		{
			// Always object, so the editor parses text to dates rather than handing back the raw
			// string.
			return typeof( object );
		}
        #endregion GetDataType

        #region GetControl

        /// <summary>
        /// Called by editor engine to find out the associated control.
        /// </summary>
        /// <param name="ownerContext">Returns the UltraCalendarCombo control</param>
		public override Control GetControl(object ownerContext)
		{
			return control as Control;
		}
        #endregion GetControl

        #region GetFormatInfo

        /// <summary>
        /// Called by the text editor implementation to determine the format specifier and format provider for formatting a Date values and converting display text to Date values.
        /// </summary>
        /// <param name="ownerContext">Context that the owner associated with this control.\</param>
        /// <param name="format">Format specifier. If false is returned, the editor uses its own format info. This format specifier is used only when the underlying data type is DateTime. Otherwise the underlying control's owner must make sure that the underlying data type converter can convert from string to the underlying data type (assuming that the user can enter text in the control).</param>
        /// <param name="provider">IFormatProvider used to format date values.</param>
		public override void GetFormatInfo(object ownerContext, out string format, out System.IFormatProvider provider)
		{
			// The same format and provider are used for both display and parsing, so text the
			// editor writes can be read back.
			format = this.control.Format;

			provider = this.control.DateTimeFormatInfoResolved;
		}
        #endregion GetFormatInfo

        #region GetValue

        /// <summary>
        /// Called to get the value stored in the under lying control.
        /// </summary>
        /// <returns>Returns the current value of the control.</returns>
		public override object GetValue(object ownerContext)
		{
			return this.control.Value;
		}
        #endregion GetValue
        
        #region IsEnabled

        /// <summary>
        /// Called by the editor to determine if the UltraCalendarCombo is enabled.
        /// </summary>
        /// <returns>Returns true if the underlying control is enabled.</returns>
        public override bool IsEnabled(object ownerContext)
        {
            return this.control.Enabled;
        }
        #endregion IsEnabled

        #region IsNullable

        /// <summary>
        /// Called by the editor engine to determine if the value can be set to null by the user.
        /// </summary>
        /// <returns>Returns true if the underlying control is meant to display values of nullable types.</returns>
		public override bool IsNullable(object ownerContext)
		{
			return this.control.AllowNull;
		}

        #endregion IsNullable

        #region GetNullText

        /// <summary>
        /// Returns null text. User can choose to return false in which case the string returned in <paramref name="nullText" /> is not used which ends up empty textbox for empty cells.
        /// </summary>
        /// <param name="ownerContext">The owner context relevant to this operation.</param>
        /// <param name="nullText">Nully text.</param>
		public override bool GetNullText(object ownerContext, out string nullText)
		{
			// Always returns true, so the NullDateLabel text is used even when it is empty.
			nullText = this.control.NullDateLabel;
			return true;
		}

        #endregion GetNullText

        #region ResolveAppearance

        /// <summary>
        /// Called when an editor needs to know the appearance of an object.
        /// </summary>
        /// <param name="ownerContext">Owner context</param>
        /// <param name="requestedProps">Requested appearance props</param>
        /// <param name="area">The specific aspect of the editor for which the appearance is needed.</param>
        /// <param name="hotTracking">Specifies if the return value relates to an element with HotTracking enabled.</param>
        /// <param name="appearance">Appearance data</param>
        /// <param name="customArea">Custom area string that the editor should be taking into account when determing the appearance. This applies to areas such as buttons.</param>
        public override bool ResolveAppearance( object ownerContext, ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea)
        {
			bool handledAppearance = false;

            // Let the contol only handle customarea where we specify it handle and not where the
            // editor hasn't specified any.
            //
			if ( EmbeddableEditorArea.Buttons == area && null != customArea && 
                "DateButton".Equals( customArea ) )
			{
				this.control.ResolveDateButtonAppearace( ref appearance, ref requestedProps );
				handledAppearance = true;
			}
			else
			{
				// We could return false and the control would  
				// do the right thing anyways, but just for demonstration purposes
				// we'll set the properties here.
				//
				if (area == EmbeddableEditorArea.Text || area == EmbeddableEditorArea.Value)
				{
					this.control.ResolveAppearance(ref appearance, ref requestedProps);
					handledAppearance = true;
				}
			}

			return handledAppearance;
        }
        #endregion ResolveAppearance
        
        #region ShouldDrawFocus

        /// <summary>
        /// Returns false to indicate that the user should handle drawing focus for the inner text box element.
        /// </summary>
        /// <param name="ownerContext">The editor ownercontext.</param>
        public override bool ShouldDrawFocus(object ownerContext)
        {
            // False because the inner text box element draws its own focus.
            return false;
        }
        #endregion
        
        #region GetMaxValue

        /// <summary>
        /// Called by the editor to determine the maxvalue for the underlying control. It supports any object type as its maximum value. MonthViewCombo's GetMinValue should return a DateTime object or null.
        /// </summary>
        /// <param name="ownerContext">Owner context relevant to this operation.</param>
        /// <returns>Object that represents the maximum value of this owner. This can be of type DateTime.</returns>
		public override object GetMaxValue(object ownerContext)
		{
			return this.control.CalendarInfo.MaxDate;
		}
        #endregion GetMaxValue

        #region GetMinValue

        /// <summary>
        /// Called by the editor to determine the minvalue for the underlying control. It supports any object type as its maximum value. MonthViewCombo's GetMinValue should return a DateTime object or null.
        /// </summary>
        /// <param name="ownerContext">Owner context relevant to this operation.</param>
        /// <returns>Object that represents the minimum value of this owner. This can be of type DateTime.</returns>
		public override object GetMinValue(object ownerContext)
		{
			return this.control.CalendarInfo.MinDate;
		}
        #endregion GetMinValue

        #region IsReadOnly

        /// <summary>
        /// Returns the ReadOnly state of the DateTimePicker control.
        /// </summary>
		public override bool IsReadOnly(object ownerContext)
		{
			return this.control.ReadOnly;
		}
        #endregion IsReadOnly

        #region GetBorderStyle

        /// <summary>
        /// This is called by the editor to determine what UIElementBorderStyle style to use when drawing a custom border around the display area of this control. It can also return null to indicate that it doesn't want the default border to override any associated borders.
        /// It is recommended that the control listen to changes in its BorderStyle property to notify the editor by calling NotifyPropChange by passing it the PropertyIds.BorderStyle.
        /// </summary>
        /// <param name="ownerContext">Owner context relevant to this operation.</param>
        /// <param name="borderStyle">returns border settings.  If null, the default border settings are used.</param>
        public override bool GetBorderStyle(object ownerContext, out Infragistics.Win.UIElementBorderStyle borderStyle)
        {
            borderStyle = this.control.BorderStyleResolved;
            return true;
        }
        #endregion GetBorderStyle

        #region GetDropDownListOffset
        /// <summary>
        /// This method returns the size of the offset of the dropdown calendar in regards to the
        /// UltraCalendarCombo's base display element.
        /// </summary>
        /// <param name="ownerContext"></param>
        /// <returns></returns>
        public override System.Drawing.Size GetDropDownListOffset( object ownerContext )
        {
            Size offset = Size.Empty;

            // The dropdown offset equals the right and bottom border widths; for example, a
            // 2-pixel border moves the calendar 2 right and 2 down.
            UIElementBorderWidths widths = DrawUtility.CalculateBorderWidths( this.control.BorderStyleResolved, 
			System.Windows.Forms.Border3DSide.All);


            offset.Width = widths.Right;
            offset.Height = widths.Bottom;

            return offset;
        }

        #endregion //GetDropDownListOffset 

        #region DesignMode
        /// <summary>
        /// Determines if in design mode. Returns true if in design mode.
        /// </summary>
        public override bool DesignMode
        {
            get
            {
                return this.control.IsDesignMode;
            }
        }
        #endregion DesignMode

        #region GetDisplayStyle
        /// <summary>
        /// Never returns DisplyStyle.HyperLink as Cell can have hyperlink UIElements.
        /// </summary>
        /// <param name="ownerContext">Context of this owner</param>
        /// <returns>Display style of this owner.</returns>
        public override EmbeddableElementDisplayStyle GetDisplayStyle(object ownerContext)
        {
            return EmbeddableElementDisplayStyle.Default;
        }
        #endregion GetDisplayStyle

        #region DrawAsActive

        /// <summary>
        /// Called by the editor engine to determine if the input area is drawn with a active apearance.
        /// DefaultableBoolean.True indicated that the editor should draw the area as viewed when active.
        /// DefaultableBoolean.False indicates that the editor should not call CommitEditChanges when deactivated.
        /// DefaultableBoolean.Default indicates the editor should not change the active appearance from it's default state.
        /// </summary>
        /// <param name="ownerContext">Owner context relevant to this operation.</param>
		public override DefaultableBoolean DrawAsActive(object ownerContext)
		{
            // Focused or design-mode controls always draw active; inside an inactive form they
            // draw inactive, and a failed form lookup falls back to Default.
            if (this.DesignMode == true || this.control.Focused == true)
                return DefaultableBoolean.True;

            try
            {
                Form form = this.control.FindForm();
                if (form != null && Form.ActiveForm != form)
                    return DefaultableBoolean.False;
            }
            catch (Exception e)
            {
                ActTrace.WriteLine(e, ActTraceCategory.Schedule, System.Diagnostics.TraceLevel.Info);
            }

			return DefaultableBoolean.Default;
		}
        #endregion DrawAsActive

        #region EnterEditModeOnClick

        /// <summary>
        /// Determines whether a single mouse button click puts the embeddable element into edit mode.
        /// </summary>
        /// <param name="ownerContext">Context of this owner</param>
        /// <returns>If EnterEditModeOnClick returns false, then the editor will only enter edit mode when the user double clicks. If it returns true then the editor will enter edit mode when the user single clicks on the element.</returns>
        /// <seealso cref="EmbeddableEditorOwnerBase.AllowEdit"/>
        public override bool EnterEditModeOnClick(object ownerContext)
        {
            return true;
        }

        #endregion EnterEditModeOnClick

        #region GetButtonStyle

        /// <summary>
        /// Returns the UIElementButtonStyle to use for buttons associated with the editor. This method is called when the editor is drawing a button for some purpose. For example, when the button associated with the combo box editor needs to be drawn, or the button associated with a editor is being drawn to provide a spin ui.
        /// </summary>
        /// <param name="ownerContext">Owner context relevant to this operation.</param>
        /// <param name="buttonStyle">Button style.</param>
		public override bool GetButtonStyle(object ownerContext, out UIElementButtonStyle buttonStyle)
		{
			// Default button style is resolved to Office2007RibbonButton so the editor never
			// receives Default.
			buttonStyle = this.control.ButtonStyle;

			// If default, default to Office2007.
			if ( UIElementButtonStyle.Default == buttonStyle )
				buttonStyle = UIElementButtonStyle.Office2007RibbonButton;
			
			return true;
		}
        #endregion GetButtonStyle

        #region IsKeyMapped

		/// <summary>
		/// Implementations of this method could call IsKeyMapped for the owner control in its
		/// IsKeyMapped implementation.
		/// </summary>
		/// <param name="keyData"></param>
		/// <param name="element"></param>
		public override bool IsKeyMapped( Keys keyData, EmbeddableUIElementBase element )
		{
			// Tab and Shift+Tab always count as mapped so they reach the control, which handles
			// focus movement out of the box.
			if ( keyData == Keys.Tab || keyData == ( Keys.Shift | Keys.Tab ) )
				return true;

			return this.control.InternalIsInputKey( keyData );
		}

		#endregion //IsKeyMapped

		#region GetEditor

		/// <summary>
		/// Returns the editor to be used for editing operations.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns>The editor to be used for editing operations.</returns>
		public override EmbeddableEditorBase GetEditor( object ownerContext )
		{
			return this.control.Editor;
		}

		#endregion //GetEditor
	}
}
