#region Using directives

using System;
using System.Windows.Forms;
using Infragistics.Win;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win.UltraWinSchedule.MonthViewMulti;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Security.Permissions;
using ActTrace = Act.Shared.Diagnostics.Trace;
using ActTraceCategory = Act.Shared.Diagnostics.TraceCategory;

#endregion // Using directives

namespace Infragistics.Win.UltraWinSchedule.CalendarCombo
{
    /// <summary>
    /// Summary description for CalendarComboEditor.
    /// </summary>
    public class CalendarComboEditor : EditorWithText, IEmbeddableTextBoxListener
    {
        #region Constants

        private const int idealWidth = 120;
        private const int idealHeight = 21;

		#endregion // Constants
    
    	#region private data members

        private UltraCalendarCombo calendarComboControl;
        private bool isStandalone;
        private EventHandler calendarCloseUpHandler;
        private bool isInOnAfterEnterEditMode = false;
        private object lastEditorValue;

        #endregion private data members
    
    	#region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="control">The owning <see cref="UltraCalendarCombo"/></param>
        public CalendarComboEditor(UltraCalendarCombo control, bool isStandalone)
        {
            this.calendarComboControl = control;
            this.isStandalone = isStandalone;
        }

        /// <summary>
        /// Constructor. 
        /// </summary>
        /// <param name="control">The owning <see cref="UltraCalendarCombo"/></param>
        /// <param name="defaultOwner">The default owner. The editor will use this unless a specific owner is specified</param>
        public CalendarComboEditor(UltraCalendarCombo control, bool isStandalone, EmbeddableEditorOwnerBase defaultOwner) : base(defaultOwner)
        {
            this.calendarComboControl = control;
            this.isStandalone = isStandalone;
        }

		#endregion //Constructor

        #region DropDownManager_Methods

        internal void SuspendAutoCloseUp()
        {
            DropDownManager.SuspendAutoCloseUp();
        }

        internal void ResumeAutoCloseUp()
        {
            DropDownManager.ResumeAutoCloseUp();
        }

        #endregion // DropDownManager_Methods.

		#region Base class overrides

			#region DoDropDown

        /// <summary>
        /// Displays the embedded dropdown. 
        /// </summary>
        /// <returns>True if the dropdown was successfully displayed, false otherwise.</returns>        
        protected override bool DoDropDown()
        {
            // Dropping down needs an active edit session and an element to anchor to; outside edit
            // mode there is nothing to place the calendar under, so false is returned and nothing
            // is shown.
            if (this.IsInEditMode == false || this.ElementBeingEdited == null)
                return false;

			// Disable the leave notifications NOW so we can prevent spurious notifications when the calendar gets activated
			this.TextBox.DisableOwnerOnLeaveNotification = true;

			// Only this editor's own element knows the drop button and owner control used below;
			// any other element type cancels the dropdown, but leave notifications stay disabled
			// in that case.
			CalendarComboEditorUIElement element = this.ElementBeingEdited as CalendarComboEditorUIElement;
			if (element == null)
				return false;

            // The drop button is drawn pressed while the calendar opens and is reset to Normal at
            // the end of this method, after a short sleep.
            Infragistics.Win.UltraWinSchedule.MonthViewMulti.CalendarDropDownButtonUIElement dropButtonUIElem = 
                element.GetDescendant( typeof( Infragistics.Win.UltraWinSchedule.MonthViewMulti.CalendarDropDownButtonUIElement ) ) as Infragistics.Win.UltraWinSchedule.MonthViewMulti.CalendarDropDownButtonUIElement;
            if ( null != dropButtonUIElem )
                dropButtonUIElem.ButtonState = UIElementButtonState.MouseDownAndOver;

            // Since we are changing the MinCount and MaxColCount property on the month
            // info available, need to call InternalMetricsChanged since UpdateMetrics
            // may get called later and it may return cached month info.
            //
            this.CalendarComboControl.InternalMetricsChanged( );
    	
            // Size the dropdown calendar control.
			Size size = this.CalendarComboControl.MonthSizeInfo.SizeToShowAllMonths;
            
            // The location to popup the dropdown calendar.
			Rectangle rectPopup = element.Rect;

			// The owner's offset equals the right and bottom border widths, so the calendar opens
			// just outside the border rather than over it.
			Size offset = this.ElementBeingEdited.Owner.GetDropDownListOffset( this.ElementBeingEdited.OwnerContext );
			rectPopup.Offset( offset.Width, offset.Height );

            Point pointPopup;
            // With right alignment the anchor is the bottom-right corner, so the dropdown can
            // extend leftward from the box's right edge; otherwise it is anchored at the left
            // edge.
            if ( this.CalendarComboControl.DropDownAlignRight )
            {
                pointPopup = element.OwnerControl.PointToScreen( element.OwnerControl.Visible ?
                    new Point( rectPopup.Right, rectPopup.Bottom )
                    : new Point( 0, 0 ) );
            }
            else
            {
                pointPopup = element.OwnerControl.PointToScreen( element.OwnerControl.Visible ?
                    new Point( rectPopup.Left, rectPopup.Bottom )
                    : new Point( 0, 0 ) );
            }




			// A hidden owner control gives an empty rectangle and a screen point taken from its
			// origin, because its element rectangle has no place on screen.
			Rectangle rectRelativeTo = element.OwnerControl.Visible ? element.OwnerControl.RectangleToScreen(rectPopup)	: Rectangle.Empty;
            
            // Unparseable or empty text gives DBNull, and the calendar then centers on today while
            // the selection is cleared instead of set.
            object date = this.GetDateFromTextBoxText();
            DateTime currDate = Convert.IsDBNull(date) ? DateTime.Today : (DateTime)date;

            // The value and selection are captured before AutoSelect changes the selection, so the
            // control can restore them if the dropdown is cancelled.
            this.CalendarComboControl.InternalPreDropDownValue = date;
            this.CalendarComboControl.InternalPreDropDownSelection = this.CalendarComboControl.CalendarInfo.SelectedDateRanges.CreateSnapShot( );

            // AutoSelect only applies when day selection is enabled; with SelectTypeDay None the
            // existing selection is kept untouched.
            if ( SelectType.None != this.CalendarComboControl.CalendarInfo.SelectTypeDay &&
                this.CalendarComboControl.AutoSelect )
            {
                bool bCancel = false;

                if ( Convert.IsDBNull( date ) )
                    this.CalendarComboControl.CalendarInfo.SelectedDateRanges.Clear( );
                else
                    this.CalendarComboControl.CalendarInfo.SelectedDateRanges.ApplySelectionChange( null, currDate, currDate, true, true, ref bCancel );
            }

            // The active day always follows the typed date, or today, so the calendar scrolls to
            // show its month even when no selection was made.
            this.CalendarComboControl.CalendarInfo.ActiveDay = this.CalendarComboControl.CalendarInfo.GetDay( currDate, true );
            this.CalendarComboControl.InternalInternalEnsureVisible(this.CalendarComboControl.CalendarInfo.ActiveDay.Month);
            // BeforeDropDown is raised only for the standalone control, after the calendar has
            // been prepared; a cancel here leaves the selection already changed by AutoSelect.
            if (this.isStandalone)
            {
                CancelEventArgs cancelEventArgs = new CancelEventArgs();
                this.CalendarComboControl.FireEvent(CalendarComboEventIds.BeforeDropDown, cancelEventArgs);
                if (cancelEventArgs.Cancel == true)
                {
                    this.TextBox.DisableOwnerOnLeaveNotification = false;
                    if ( null != dropButtonUIElem )
                        dropButtonUIElem.ButtonState = UIElementButtonState.Normal;
                    return false;
                }
            }
            // Make sure the rect of the control embedded in the DropDownControl is the same as the
            // client rect of the calendar drop down control.
            //
            if (this.calendarComboControl.CalendarDropDownUIElement.Rect != this.CalendarComboControl.InternalCalendarDropDownControl.ClientRectangle)
                this.calendarComboControl.CalendarDropDownUIElement.Rect = this.CalendarComboControl.InternalCalendarDropDownControl.ClientRectangle;

            // The close-up handler is cached in a field so the same delegate instance is passed on
            // every dropdown.
            DropDownManager.DropDown( this.calendarComboControl, this.CalendarComboControl.InternalCalendarDropDownControl, null,
				this.CalendarCloseUpHandler, rectRelativeTo, size, pointPopup, this.CalendarComboControl.DropDownAlignRight);

            // Focus is returned to the owner control after the popup opens so typing keeps going
            // to the text box; any failure here is only traced and the dropdown stays open.
            try
            {
                UIPermission perm = null;

                // The window permission is asserted only when this type shares the library's
                // public key, and the assert is reverted right after the Focus call.
                if ( Infragistics.Shared.DisposableObject.HasSamePublicKey( this.GetType() ) )
                {
                    perm = new UIPermission( UIPermissionWindow.AllWindows );
                    
                    perm.Assert( );
                }

                this.ElementBeingEdited.Owner.GetControl( this.ElementBeingEdited.OwnerContext ).Focus( );

                if ( null != perm )
                    System.Security.CodeAccessPermission.RevertAssert( );
            }
            catch ( Exception e )
            {
                ActTrace.WriteLine( e, ActTraceCategory.Schedule, TraceLevel.Info );
            }

	        // If the parent form of the control gets deactivated then cancel all the dropdown.
	
            Control ownerControl = this.ElementBeingEdited.Owner.GetControl( this.ElementBeingEdited.OwnerContext );
            if ( ownerControl != null )
            {
                try
                {
                    // If the form is already inactive and the calendar has not taken focus, the
                    // dropdown is closed at once, because the form's Deactivate event has already
                    // fired and would never close it.
                    Form parentForm = ownerControl.FindForm( );

                    if (parentForm != null && !UltraScheduleControlBase.IsFormActive(parentForm) && !this.CalendarComboControl.InternalCalendarDropDownControl.ContainsFocus )
                    {
                        this.CloseUp( );
                    }
                    else if (parentForm != null)
                    {
	                    // Deactivate is hooked for each dropdown and unhooked in DoCloseUp; an MDI
	                    // child is rarely deactivated by switching applications, so the MDI parent
	                    // is hooked as well.
	                    parentForm.Deactivate += new EventHandler( OnFormDeactivate );
						// Subscribe the deactivate event of the parent form which will be MDI Parent.
						if (parentForm.IsMdiChild && parentForm.MdiParent != null)
						{
							parentForm.MdiParent.Deactivate += new EventHandler(OnFormDeactivate);
						}
                    }
                }
                catch ( Exception e )
                {
                    ActTrace.WriteLine( e, ActTraceCategory.Schedule, TraceLevel.Info );
                }
            }

            if (this.isStandalone)
            {
                EventArgs eventArgs = new EventArgs();
                this.CalendarComboControl.FireEvent(CalendarComboEventIds.AfterDropDown, eventArgs);
            }

            // The pressed look is held for 100 ms on the UI thread before the button is set back
            // to Normal.
            if ( null != dropButtonUIElem )
            {
                // Sleep till the drop down core operations are finished.
                // 
                Thread.Sleep( 100 );

                dropButtonUIElem.ButtonState = UIElementButtonState.Normal;
            }

		    return true;
        }

        #endregion // DoDropDown

			#region DoCloseUp

        protected override void DoCloseUp()
        {            
            // The element is captured first because CloseDropDown and Focus below may change
            // ElementBeingEdited, and the same element is needed for unhooking.
            EmbeddableUIElementBase elem = this.ElementBeingEdited;

			CalendarComboEditorUIElement element = elem as CalendarComboEditorUIElement;
			if ( element == null)
				return;

            // This runs after the element check, so a call without a dropdown open has no effect
            // and never raises the after-close notification.
            if ( !this.IsDroppedDown )
                return;

            DropDownManager.CloseDropDown( this.CalendarComboControl );

            // Re-enable the leave notifications
            this.TextBox.DisableOwnerOnLeaveNotification = false;

            // Give focus to control.
            //
            this.Focus();

	        // If the parent form of the control gets deactivated then cancel all the dropdown.
	
            Control ownerControl = elem.Owner.GetControl( elem.OwnerContext );
            if ( ownerControl != null )
            {
                try
                {
                    Form parentForm = ownerControl.FindForm( );

                    if ( parentForm != null )
                    {
                        // A new delegate to the same method removes the handler added in
                        // DoDropDown, since delegates compare equal by target and method.
                        parentForm.Deactivate -= new EventHandler( OnFormDeactivate );

						// Unsubscribe th deactivate event of the parent form which will be MDI Parent.
						if (parentForm.IsMdiChild && parentForm.MdiParent != null)
						{
							parentForm.MdiParent.Deactivate -= new EventHandler( OnFormDeactivate );
						}
                    }
                }
                catch ( Exception e )
                {
                    ActTrace.WriteLine( e, ActTraceCategory.Schedule, TraceLevel.Info );
                }
            }

            // The control is notified only after focus is restored and the form handlers are
            // removed.
            this.CalendarComboControl.OnAfterCloseUpCompletelyFinished( );
        }

    	#endregion //DoCloseUp

			#region SupportsDropDown

        /// <summary>
        /// Returns true.
        /// </summary>
        public override bool SupportsDropDown
        {
        	get
            {
            	return true;
            }
        }

        #endregion // SupportsDropDown

			#region OnAfterEnterEditMode

        /// <summary>
        /// Peforms common logic that gets performed after edit mode is entered.
        /// </summary>
        protected override void OnAfterEnterEditMode()
        {
            try
            {
                // The flag suppresses the control's TextChanged event while the initial value is
                // loaded into the text box; finally clears it even if loading throws.
                this.isInOnAfterEnterEditMode = true;

                base.OnAfterEnterEditMode();

                object value = this.ElementBeingEdited.Owner.GetValue(this.ElementBeingEdited.OwnerContext);

                // Assign the value to the edit control
                //
                this.Value = value;

                // Keep track of this so we don't raise a value changed event if the value did not change.
                //
                this.lastEditorValue = value;
            }
            finally
            {
                this.isInOnAfterEnterEditMode = false;
            }
        }

        #endregion // OnAfterEnterEditMode

			#region CanEditType

		/// <summary>
		/// Determines if the editor can edit the specified type. It
		/// returns true if the type is derived from <see cref="System.DateTime"/>, <see cref="System.String"/>
		/// or <see cref="System.Object"/>.
		/// </summary>
		/// <param name="type">Resolved type of a cell or a data cell editing an object of the specified type.</param>
		/// <returns>Returns true if the type is derived from <see cref="System.String"/> or <see cref="System.Object"/>.</returns>
		public override bool CanEditType( Type type )
		{
			// Only these exact types match; a subclass or Nullable<DateTime> is not accepted.
			if ( type == typeof(DateTime) ||
				type == typeof(string) ||
				type == typeof(object) )
				return true;

			return false;
		}

			#endregion //CanEditType
    
			#region CanRenderType

		/// <summary>
		/// Returns true if the editor can display (render) the specified type.
		/// It returns true if the type is derived from <see cref="System.DateTime"/>, <see cref="System.String"/>
		/// or <see cref="System.Object"/>.
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public override bool CanRenderType(Type type)
		{
            return this.CanEditType( type );
		}
    
			#endregion //CanRenderType
    
			#region CanFocus

        /// <summary>
        /// Returns false as this control exposes it child controls as focusable.
        /// </summary>
        public override bool CanFocus
        {
            // False because focus goes to the child text box, not to the editor itself.
            get { return false; }
        }

        #endregion // CanFocus

			#region Value
    
		/// <summary>
		/// Gets/sets the value that is being edited. The getter throws an exception if IsValid is 
		/// false or if the editor is not in edit mode.
		/// </summary>
		/// <exception cref="System.Exception">EmbeddableTextBoxEditor.Value getter: IsValid is false.</exception>
		/// <exception cref="System.Exception">EmbeddableTextBoxEditor.Value getter: Editor is not in edit mode.</exception>
		/// <exception cref="System.Exception">EmbeddableTextBoxEditor.Value setter: Editor is not in edit mode.</exception>
		/// <returns>An System.Object, such as an Int32 or a DateTime, that represents the applicable value of the editor's current contents.</returns>
		public override object Value
		{
			get
			{
				// The edit-mode check comes before IsValid because IsValid itself throws outside
				// edit mode.
				if ( this.IsInEditMode == false )
					throw new Exception( SR.GetString( "LE_V2_Exception_130" ) ); // "EmbeddableTextBoxEditor.Value getter: Editor is not in edit mode."
				if ( this.IsValid == false )
					throw new Exception( SR.GetString( "LE_V2_Exception_131" ) ); // "EmbeddableTextBoxEditor.Value getter: IsValid is false."

                // String-typed owners get the raw text unparsed; this owner always reports object,
                // so the date path is used.
                if ( this.ElementBeingEdited.Owner.GetDataType( this.ElementBeingEdited.OwnerContext ) == typeof(string) )
				    return this.CurrentEditText;
				else
				{
					object date = this.GetDateFromTextBoxText();

					// Call ValueToDataValue method which allows the owner to convert
					// a display value to a data value.
					//
					return this.ValueToDataValue(
						date, 
						this.ElementBeingEdited.Owner, 
						this.ElementBeingEdited.OwnerContext );
				}
			}
			set
			{
				if ( this.IsInEditMode == false )
					throw new Exception( SR.GetString( "LE_V2_Exception_130" ) ); // "EmbeddableTextBoxEditor.Value getter: Editor is not in edit mode."

				string text = string.Empty;

				// Null and DBNull show the owner's null label instead of a date string.
				if ( value != null && value != DBNull.Value )
				{
					if ( value is DateTime )
					{
                        DateTime val = (DateTime)value;

                        IFormatProvider fmtProvider;
                        string format;

                        this.ElementBeingEdited.Owner.GetFormatInfo( this.ElementBeingEdited.OwnerContext,
                            out format, out fmtProvider );

                        // Dates are written using the owner's format and provider, the same pair
                        // used to parse them back.
                        text = val.ToString( format, fmtProvider );
					}
					else if ( value is string && this.ElementBeingEdited.Owner.GetDataType( this.ElementBeingEdited.OwnerContext ) == typeof(string) )
						text = (string)value;
				}
				else
					this.ElementBeingEdited.Owner.GetNullText( this.ElementBeingEdited.OwnerContext, out text );

				this.TextBox.Text = text;
			}
		}
        
        #endregion //Value

            #region GetSize

        /// <summary>
        /// Returns the size of the editor.
        /// </summary>
        /// <param name="owner">This object specifies an owner object.</param>
        /// <param name="ownerContext">Associated owner context.</param>
        /// <param name="valueOnly">If true, only minimum size required to display the value only is returned by this method. This excludes any borders and/or buttons that may be displayed while in edit mode.</param>
        /// <param name="full">If true, ideal size is returned.</param>
        /// <param name="borders">If true, borders are included in the size.</param>
        public override Size GetSize(EmbeddableEditorOwnerBase owner, object ownerContext, bool valueOnly, bool full, bool borders)
        {
            Size perferedSize = Size.Empty;
            perferedSize = base.GetSize(owner, ownerContext, valueOnly, full, borders);
            // Height is at least one scroll-bar width so the square drop and spin buttons fit.
            perferedSize.Height = Math.Max(SystemInformation.VerticalScrollBarWidth, perferedSize.Height);
            
            // When the full size is not requested, a fixed width of 120 is returned whatever the
            // text needs.
            if ( !full )
            {
                perferedSize.Width = idealWidth;
                return perferedSize;
            }

            // One button width is added for the drop button and one more for spin buttons, to
            // match PositionChildElements.
            if ( !valueOnly )
            {
                if ( this.calendarComboControl.SpinButtonsVisible )
                    perferedSize.Width += SystemInformation.VerticalScrollBarWidth;

                perferedSize.Width += SystemInformation.VerticalScrollBarWidth;
            }

            return perferedSize;
        }

            #endregion GetSize
    	
            #region GetEmbeddableElement
        /// <summary>
        /// Returns the element that is used to represent the editor.
        /// </summary>
        /// <param name="parentElement">The parent embeddable element of the element being returned.</param>
        /// <param name="owner">An object that identifies the owner of the editor. An owner typically represents a window or a page in the user interface..</param>
        /// <param name="ownerContext">Object that is used by the owner to identify the owner's context. For example, this could be a field object or a field's index in a collection, etc...</param>
        /// <param name="includeEditElements">Determines whether the buttons/spin buttons should be included for display if present.</param>
        /// <param name="reserveSpaceForEditElements">If true, <paramref name="includeEditElements"/> is false and the control has edit elements, simulates being in edit mode by reserving space for the edit elements so that the display matches what it would when the control is in edit mode.</param>
        /// <param name="drawOuterBorders"></param>
        /// <param name="isToolTip">Whether the element is being shown in a tooltip.</param>
        /// <param name="previousElement"></param>
        /// <returns>An element that represents editor.</returns>
        public override EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement)
        {
            CalendarComboEditorUIElement embeddableTextBoxUIElement = null;
            // The previous element is reused and reinitialized when it already has the right type,
            // so it is not rebuilt on every layout.
            if ( previousElement is CalendarComboEditorUIElement )
                embeddableTextBoxUIElement = (CalendarComboEditorUIElement)previousElement;

            if ( null == embeddableTextBoxUIElement )
                embeddableTextBoxUIElement = new CalendarComboEditorUIElement(parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
            else
                embeddableTextBoxUIElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);

            return embeddableTextBoxUIElement;
        }

            #endregion // GetEmbeddableElement
    	
            #region GetEmbeddableElementType
        /// <summary>
        /// Returns the type of the editor element returned from GetEmbeddableElement method.
        /// </summary>
        /// <returns>Type object that represents the type of the editor element associated with the editor.</returns>
            public override Type GetEmbeddableElementType( )
            {
                return typeof( CalendarComboEditorUIElement );
            }

            #endregion //GetEmbeddableElementType

		#endregion // Base class overrides
        
        #region IsInputKey
        /// <summary>
        /// Returns true if the specified key is a key that the embeddable editor can use. This is used to determine wether or not to send the input to the editor. Note that in all cases CancelUpdate and CommitUpdate will be handled by the controls event handling.
        /// </summary>
		/// <returns>Returns true if the editor can use this input.</returns>
        public override bool IsInputKey( Keys keyData )
        {
            // Only keys in the control's key map for its current state go to the editor; all other
            // keys are left to normal handling.
            if ( this.CalendarComboControl.KeyActionMappings.IsKeyMapped( keyData, (int)this.CalendarComboControl.CurrentState ) )
                return true;
			
            return false;
        }
        #endregion IsInputKey

		#region IsValid
    
        /// <summary>
        /// Indicates whether the value currently being edited is valid.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                // Outside edit mode this throws, so callers must check IsInEditMode first.
                if ( !this.IsInEditMode )
                    throw new System.ArgumentException( SR.GetString("LE_V2_Exception_132") );	// "IsValid: Editor is not in edit mode."
    
                if ( this.ElementBeingEdited.Owner.GetDataType( this.ElementBeingEdited.OwnerContext ) == typeof(string) )
                    return true;

				object csharpDateTime = this.GetDateFromTextBoxText();

				// Empty or unparseable text is valid only when the owner allows null.
				if ( csharpDateTime == null || csharpDateTime is DBNull )
					return this.ElementBeingEdited.Owner.IsNullable( this.ElementBeingEdited.OwnerContext );

				object ownerContext = this.ElementBeingEdited.OwnerContext;
				EmbeddableEditorOwnerBase owner = this.ElementBeingEdited.Owner;

                // The owner gives the calendar's MinDate and MaxDate, both DateTime, so the
                // conversion branches are usually skipped.
                object min = owner.GetMinValue( ownerContext );
                object max = owner.GetMaxValue( ownerContext );

                // If min and value are not the same type, try to convert value to min's
                // type.
                //
                if ( null != min && null != csharpDateTime )
                {
                    // If the value is of a different type then the min, try to
                    // convert it to that type.
                    //
                    if ( min.GetType( ) != csharpDateTime.GetType( ) && min is IComparable )
                    {
                        IFormatProvider fmtProvider;
                        string format;
                        owner.GetFormatInfo( ownerContext, out format, out fmtProvider );

                        // A failed conversion is only traced; the type check that follows then
                        // skips the comparison, so the value counts as valid for that bound.
                        try
                        {
                            // See if the textbox contains a valid value that can be converted.
                            //
                            csharpDateTime = Convert.ChangeType( csharpDateTime, min.GetType( ), fmtProvider );
                        }
                        catch( Exception e )
                        {
                            ActTrace.WriteLine( e, ActTraceCategory.Schedule, TraceLevel.Info );
                        }
                    }

                    // If min and value are of the same type then make sure value is greater then min.
                    //
                    if ( csharpDateTime.GetType( ) == min.GetType( ) && min is IComparable )
                    {
                        try
                        {
                            // Equal to the minimum is valid; only values strictly before it fail.
                            if ( ((IComparable)min).CompareTo( csharpDateTime ) > 0 )
                                return false;
                        }
                        catch( Exception e )
                        {
                            ActTrace.WriteLine( e, ActTraceCategory.Schedule, TraceLevel.Info );
                        }
                    }
                }

                // If max and value are not the same type, try to convert value to max's
                // type.
                //
                if ( null != max && null != csharpDateTime )
                {
                    // If the value is of a different type then the max, try to
                    // convert it to that type.
                    //
                    if ( max.GetType( ) != csharpDateTime.GetType( ) && max is IComparable )
                    {
                        IFormatProvider fmtProvider;
                        string format;
                        owner.GetFormatInfo( ownerContext, out format, out fmtProvider );

                        try
                        {
                            // See if the textbox contains a valid value that can be converted.
                            //
                            csharpDateTime = Convert.ChangeType( csharpDateTime, max.GetType( ), fmtProvider );
                        }
                        catch( Exception e )
                        {
                            ActTrace.WriteLine( e, ActTraceCategory.Schedule, TraceLevel.Info );
                        }
                    }

                    // If max and value are of the same type then make sure value is less then max.
                    //
                    if ( csharpDateTime.GetType( ) == max.GetType( ) && max is IComparable )
                    {
                        try
                        {
                            // Equal to the maximum is valid; only values strictly after it fail.
                            if ( ((IComparable)max).CompareTo( csharpDateTime ) < 0 )
                                return false;
                        }
                        catch( Exception e )
                        {
                            ActTrace.WriteLine( e, ActTraceCategory.Schedule, TraceLevel.Info );
                        }
                    }
                }
                
                return true;
            }
        }

		#endregion GetIsValid

            #region CalendarComboControl

        internal UltraCalendarCombo CalendarComboControl
        {
            get
            {
                return this.calendarComboControl;
            }
        }

            #endregion // CalendarComboControl

		#region PrivateMembers

		#region CalendarCloseUpHandler

        private EventHandler CalendarCloseUpHandler
        {
            get
            {
                // Created once so DropDownManager is always handed the same delegate.
                if (calendarCloseUpHandler == null)
                    calendarCloseUpHandler = new EventHandler( this.OnCalendarCloseUp );
                return calendarCloseUpHandler;
            }
        }

		#endregion //CalendarCloseUpHandler
    
		#region OnOwnerKeyDown

		/// <summary>
		/// Handles KeyDown event for the control. Encapsulated into a
		/// method for the convenience of the derived controls.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        protected override void OnOwnerKeyDown(object sender, KeyEventArgs e)
        {            
            if ( !this.IsInEditMode )
                return;
                
            // Modifier flags are built from the event so the mapping is matched on the exact
            // Ctrl/Shift/Alt combination; every matching action is performed in turn.
            if ( this.CalendarComboControl.KeyActionMappings.IsKeyMapped(e.KeyData, (int)this.CalendarComboControl.CurrentState) )
            {
                SpecialKeys sKeys = 0;

                if (e.Control)
                    sKeys |= SpecialKeys.Ctrl;

                if (e.Shift)
                    sKeys |= SpecialKeys.Shift;

                if (e.Alt)
                    sKeys |= SpecialKeys.Alt;

                KeyActionMappingBase[] monthViewElements = this.CalendarComboControl.KeyActionMappings.GetActionMappings( e.KeyCode, (int)this.CalendarComboControl.CurrentState, sKeys);
                foreach ( KeyActionMapping mapping in monthViewElements )
                    this.CalendarComboControl.PerformAction( mapping.ActionCode, e.Shift, e.Control );
            }
		}

		#endregion //OnOwnerKeyDown

		#region OnCalendarCloseUp

        private void OnCalendarCloseUp(object sender, EventArgs e)
        {
            // A close-up raised while auto close-up is suspended is ignored, so the calendar stays
            // open.
            if (this.calendarComboControl.autoCloseUpSuspened)
                return;

			// base.CloseUp goes through the normal close path that runs DoCloseUp; the standalone
			// control is then told the calendar closed.
			base.CloseUp();
			if (this.isStandalone)
				this.calendarComboControl.InternalOnCalendarCloseUp(sender, e);
        }

		#endregion //OnCalendarCloseUp
    
        #region OnFormDeactivate

		private void OnFormDeactivate(object sender, EventArgs e)
		{
            if ( this.calendarComboControl.autoCloseUpSuspened )
                return;

			base.CloseUp();
		} 
    
    	#endregion // OnFormDeactivate
    
			#region GetTextBoxTextAsDateTime
    
        internal object GetDateFromTextBoxText()
        {
			object retValue;
            IFormatProvider fmtProvider;
            string format;

            this.ElementBeingEdited.Owner.GetFormatInfo(this.ElementBeingEdited.OwnerContext,
                out format, out fmtProvider );

            try
            {
                UltraCalendarCombo ctrl = this.CalendarComboControl;
                // With ExactDateFormats the text must match one of them exactly, and out-of-range
                // dates are clamped.
                if ( null != ctrl.ExactDateFormats && ctrl.ExactDateFormats.Length > 0 )
                {
                    // The raw text and a success flag are stored on the control first, so after a
                    // failed ParseExact the flag stays false for the control to inspect.
                    ctrl.RawText = this.CurrentEditText;

                    ctrl.DateParseExactWasSuccessful = false;
                    DateTime dt = DateTime.ParseExact( this.CurrentEditText, ctrl.ExactDateFormats, fmtProvider, 
                        System.Globalization.DateTimeStyles.None );

                    ctrl.DateParseExactWasSuccessful = true;


					object ownerContext = this.ElementBeingEdited.OwnerContext;
					EmbeddableEditorOwnerBase owner = this.ElementBeingEdited.Owner;

                    // The minimum is cast straight to DateTime, so it must be a DateTime here; the
                    // maximum comes from the control rather than the owner.
                    DateTime minValue = (DateTime)owner.GetMinValue( ownerContext );
                    DateTime maxValue = this.calendarComboControl.MaxDateTimeAllowed;

                    if ( dt < minValue )
                    {
                        dt = minValue;
                        // Clamping rewrites the text using the first exact format, which raises
                        // OnTextChanged again from inside this parse.
                        this.TextBox.Text = dt.ToString( ctrl.ExactDateFormats[0] );
                    }

                    if ( dt > maxValue )
                    {
                        dt = maxValue;
                        this.TextBox.Text = dt.ToString( ctrl.ExactDateFormats[0] );
                    }

					retValue = dt;
				}
                else
                {
                    // Without exact formats a loose conversion with the owner's provider is used,
                    // and no range clamping is done.
                    DateTime val = Convert.ToDateTime( this.CurrentEditText, fmtProvider );
                    retValue = val;
                }
                

            }
            catch (Exception)
            {
                // Any parse or clamp failure, including empty text, gives DBNull rather than an
                // exception.
                retValue = DBNull.Value;
            }

			return retValue;
		}
    	
			#endregion //GetTextBoxTextAsDateTime

        #region EditorWithText Overrides

		#region IEmbeddableTextBoxListener.OnTextChanged

        void IEmbeddableTextBoxListener.OnTextChanged()
        {
            object csharpValue = this.GetDateFromTextBoxText();

            // Only fire the event if validation was successful, or if the new value
            // is null and the old value was not, since the value has then changed.
			if (this.IsValid || (csharpValue == System.DBNull.Value && this.lastEditorValue != null))
				this.RaiseValueChangedEvent();

            // The control's TextChanged is not raised while OnAfterEnterEditMode loads the initial
            // value.
            if ( null != this.ElementBeingEdited && ! this.isInOnAfterEnterEditMode )
            {
                Control ctrl = this.ElementBeingEdited.Owner.GetControl( this.ElementBeingEdited.OwnerContext );

                if ( ctrl is UltraCalendarCombo )
                    ((UltraCalendarCombo)ctrl).RaiseTextChangedEvent( );
            }

            // The parsed value is stored even when invalid, so the next call compares against the
            // latest text.
            this.lastEditorValue = csharpValue;
        }
		#endregion OnTextChanged

        /// <summary>
        /// This is the OnLeave notification called when the user clicks outside the parent control.
        /// </summary>
        void IEmbeddableTextBoxListener.OnLeave()
        {
			// Leaving the text box closes an open calendar; the leave notification itself is
			// disabled while the calendar opens.
			if ( this.IsDroppedDown )
                this.CloseUp();
        }

		/// <summary>
		/// This is the OnKeyDown notification called from the parent control.
		/// </summary>
		/// <param name="e"></param>
		void IEmbeddableTextBoxListener.OnKeyDown( KeyEventArgs e )
		{
		}

        /// <summary>
        /// Returns the associated EditorWithTextUIElement.
        /// </summary>        
        protected override EditorWithTextUIElement EditorWithTextUIElement
        {
            get
            {
                if ( null == this.ElementBeingEdited )
                    return null;

				EditorWithTextUIElement elem = this.ElementBeingEdited.GetDescendant(typeof(EditorWithTextUIElement)) as EditorWithTextUIElement;
				return elem;
            }
        }
        #endregion EditorWithText Overrides

        #endregion PrivateMembers
    }
}
