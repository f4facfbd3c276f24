namespace Infragistics.Win.UltraWinSchedule
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Reflection;
    using System.Windows.Forms;
    using Infragistics.Shared;
    using Infragistics.Shared.Serialization;
    using Infragistics.Win;
    using Infragistics.Win.InternalUtilities;
    using Infragistics.Win.UltraWinGrid;
    using Infragistics.Win.UltraWinSchedule.EditorLibraryExports;
    using Infragistics.Win.UltraWinSchedule.InternalUtilities;
    using Infragistics.Win.UltraWinSchedule.TimeZoneSupport;

    /// <summary>
    /// Represents the time slots and appointments for one or more days (hereafter, 'day' refers to a distinct 24 hour period of time).
    /// </summary>
    /// <remarks>
    /// <para class="body"><see cref="UltraDayView"/> represents the visual component of an UltraWinSchedule application that displays data for one or more days.</para>
    /// <para class="body">A day is the basic unit of data represented in an <see cref="UltraDayView"/>. Each day is subdivided into a number of time slots (see the <see cref="UltraDayView.TimeSlotInterval"/> property) which represent the smallest possible amount of time that an appointment can have.</para>
    /// <para class="body">An <see cref="UltraDayView"/> displays only a portion of the total number of time slots within a day.
    /// A user can select one of more visable days of the <see cref="UltraDayView"/> by clicking the left mouse button on the title of the day. 
    /// All of the time slots in a selected column will be highlighted.</para>
    /// <para class="body">A user can select one or more time slots simultaneously in an <see cref="UltraDayView"/> if <see cref="TemplateAddNewAppointmentInteractionOverride.CanSelectTimeSlots"/> 
    /// property of the <see cref="AddNewAppointmentInteractionOverride"/> is set to '<b>True</b>'.</para>
    /// <para class="body">The number of time slots displayed (and, as a result, the amount of time represented in an <see cref="UltraDayView"/>) can be changed
    /// by resizing the control. The control displays the maximum number of whole time slots possible based on the control's current size, and only
    /// the time slots that fit completely in the control's client area are displayed. If no usable portions of a day are visible, the control displays a
    /// scroll bar to allow access to the hidden parts of each day.</para>
    /// <para class="body">Appointment data can be bound to an <see cref="UltraDayView"/> by binding an <see cref="UltraCalendarInfo" />. 
    /// By default an <see cref="UltraDayView"/> will use the first appointment feed found in the UltraCalendarInfo. If more than one appointment feed
    /// exists within the calendar info and you would like to use a different acpointment feed, the <see cref="CalendarInfo"/> property of the 
    /// <see cref="UltraDayView"/> should be set that calendar infos <see cref="CalendarInfo.DataSource"/> property that is desired to be used.
    /// </para>
    /// <para class="body">Appointments shows on the time zones specified by <see cref="DayViewBase.TimeZone">TimeZone Property</see>
    /// and its databound object should implement <see cref="IOwnerTimeZoneProvider" />.</para>
    /// </remarks>
    public partial class UltraDayView : UltraScheduleControlBase, Infragistics.Shared.IUltraLicensedComponent,
        ISelectionManager, IInPlaceTextBoxOwner, ISupportInitialize, ISilentTextBoxOwner
    {
        #region CurrentState

        /// <summary>
        /// Returns the current state of the <see cref="UltraDayView"/>.
        /// </summary>
        /// <remarks>
        /// <para class="body">Value is a composite of bit flags (<see cref="UltraDayViewState"/>). You can test
        /// for a specific state by applying the &amp; (AND) operator.</para>
        /// </remarks>
        [
        Browsable( false ),
        DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
        ]
        public UltraDayViewState CurrentState
        {
            // Each active condition ORs in its own flag, so several states can be reported at
            // once; with none of them active the result stays Normal.
            get
            {
                UltraDayViewState state = UltraDayViewState.Normal;

                // An edit that is pending but not yet started already counts as AppointmentInEdit.
                if ( this.InPlaceApptEditManager.EditInProgress || this.InPlaceApptEditManager.EditIsPending )
                    state |= UltraDayViewState.AppointmentInEdit;

                if ( this.selectingTimeSlots )
                    state |= UltraDayViewState.SelectingTimeSlots;

                // Dragging is signalled only by the presence of drag data, so that data must be
                // cleared when a drag ends or this flag stays set.
                if ( null != this.appointmentDragData )
                    state |= UltraDayViewState.DraggingAppointments;

                // Reads the field rather than the SelectedTimeSlotRange property, because the
                // property would create a default range as a side effect. A range whose start or
                // end date is still DateTime.MinValue is not counted as a selection.
                if ( null != this.selectedTimeSlotRange
                     && this.selectedTimeSlotRange.StartDateTime.Date > DateTime.MinValue
                     && this.selectedTimeSlotRange.EndDateTime.Date > DateTime.MinValue )
                    state |= UltraDayViewState.TimeSlotSelected;

                if ( this.SelectedVisibleDays.Count != 0 )
                    state |= UltraDayViewState.VisibleDaySelected;

                if ( this.AppointmentResizeData.Resizing )
                    state |= UltraDayViewState.ResizingAppointment;

                // This reads the selection from CalendarInfo, so appointments selected through
                // another control sharing the same CalendarInfo also set this flag.
                if ( this.CalendarInfo.SelectedAppointments.Count > 0 )
                    state |= UltraDayViewState.AppointmentsSelected;

                return state;
            }
        }

        #endregion CurrentState

        #region AllDayEventAreaAppearance

        /// <summary>
        /// Returns or sets a value that determines the appearance of the allday event area of the UltraDayView.
        /// </summary>
        /// <remarks>
        /// <p class="body">A "utility" member used in setting Scheduling Component properties. All properties that have an 'Appearance' suffix in
        /// their name are utility properties used to set Appearance-type Appearances in the <see cref="AppearanceTable"/> object. 
        /// The <see cref="AppearanceTable"/> object is accessed using the corresponding controls <see cref="UltraScheduleControlBase.Appearances"/>
        /// property. This property is implemented by the <see cref="UltraDayView"/>, <see cref="UltraWeekView"/>, <see cref="UltraMonthView"/>,
        /// <see cref="UltraTimelineView"/>, and <see cref="AppointmentEditorDialog"/> (which inherits from <see cref="UltraScheduleControlBase"/>).</p>
        /// </remarks>
        [
        LocalizedDescription( "LD_UltraDayView_P_AllDayEventAreaAppearance" ),
        LocalizedCategory( "LC_Appearance" ),
        DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )
        ]
        public AppearanceBase AllDayEventAreaAppearance
        {
            get
            {
                if ( null == this.allDayEventAreaAppearanceHolder )
                {
                    this.allDayEventAreaAppearanceHolder = new AppearanceHolder( );
                    this.allDayEventAreaAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
                }
                // Rebinding the holder to the current Appearances before reading means a named
                // appearance is looked up in the live table.
                this.allDayEventAreaAppearanceHolder.Collection = this.Appearances;
                return this.allDayEventAreaAppearanceHolder.Appearance;
            }
            set
            {
                // The assignment is skipped only when a holder already exists, already has an
                // appearance, and that appearance is the same object as the value. Any other case,
                // including a first assignment, goes through and refreshes the view.
                if ( null == this.allDayEventAreaAppearanceHolder || 
                     !this.allDayEventAreaAppearanceHolder.HasAppearance || 
                     ! object.ReferenceEquals( value, this.allDayEventAreaAppearanceHolder.Appearance ) )
                {
                    // The holder is created lazily, here or in the getter, and it is subscribed
                    // exactly once when it is created. That way changes to the appearance's own
                    // properties reach SubObjectPropChangeHandler.
                    if ( null == this.allDayEventAreaAppearanceHolder )
                    {
                        this.allDayEventAreaAppearanceHolder = new AppearanceHolder( );
                        this.allDayEventAreaAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
                    }
                    // Collection is reassigned on every access so the holder always resolves
                    // against the control's current Appearances table, even if that table has been
                    // replaced.
                    this.allDayEventAreaAppearanceHolder.Collection = this.Appearances;
                    this.allDayEventAreaAppearanceHolder.Appearance = value;
                    // The all-day area caches its layout, so it has to be marked dirty or it would
                    // keep its old sizing after the appearance changes.
                    this.AllDayEventManager.Dirty = true;
                    this.Invalidate( );
                    this.NotifyPropChange( PropertyIds.AllDayEventAreaAppearance );
                }
            }
        }

        /// <summary>
        /// Returns true if is set to a non-default value.
        /// </summary>
        [ 
        Browsable( false ),
        DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
        ]
        public bool HasAllDayEventAreaAppearance
        {
            get
            {
                return null != this.allDayEventAreaAppearanceHolder && this.allDayEventAreaAppearanceHolder.HasAppearance;
            }
        }

        /// <summary>
        /// Determines whether to serialize the <see cref="AllDayEventAreaAppearance"/> property.
        /// </summary>
        protected bool ShouldSerializeAllDayEventAreaAppearance( )
        {
            // An appearance is serialized only if it exists and the holder itself reports
            // something worth writing.
            return this.HasAllDayEventAreaAppearance && this.allDayEventAreaAppearanceHolder.ShouldSerialize( );
        }

        /// <summary>
        /// Used to reset the <see cref="AllDayEventAreaAppearance"/> property to its default value.
        /// </summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public void ResetAllDayEventAreaAppearance( )
        {
            if ( this.HasAllDayEventAreaAppearance )
            {
                // When nothing has been assigned, the reset does nothing, so no invalidation
                // happens either.
                this.allDayEventAreaAppearanceHolder.Reset( );
                this.ControlUIElement.Invalidate( );
            }
        }

        #endregion // AllDayEventAreaAppearance

        #region Appearance

        /// <summary>
        /// Returns or sets a value that determines the appearance of an <see cref="UltraDayView"/> control.
        /// </summary>
        /// <remarks>
        /// <p class="body">A "utility" member used in setting Scheduling Component properties. All properties that have an 'Appearance' suffix in
        /// their name are utility properties used to set Appearance-type Appearances in the <see cref="AppearanceTable"/> object. 
        /// The <see cref="AppearanceTable"/> object is accessed using the corresponding controls <see cref="UltraScheduleControlBase.Appearances"/>
        /// property. This property is implemented by the <see cref="UltraDayView"/>, <see cref="UltraWeekView"/>, <see cref="UltraMonthView"/>,
        /// <see cref="UltraTimelineView"/>, and <see cref="AppointmentEditorDialog"/> (which inherits from <see cref="UltraScheduleControlBase"/>).</p>
        /// </remarks>
        [ 
        LocalizedDescription( "LD_UltraDayView_P_Appearance" ),
        LocalizedCategory( "LC_Appearance" ),
        DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )
        ]
        public AppearanceBase Appearance
        {
            get
            {
                if ( null == this.appearanceHolder )
                {
                    this.appearanceHolder = new AppearanceHolder( );
                    this.appearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
                }
                this.appearanceHolder.Collection = this.Appearances;
                return this.appearanceHolder.Appearance;
            }
            set
            {
                // The base appearance can change the font, so every cached metric that depends on
                // text size is marked dirty here: slot height, all-day area, day header height and
                // descriptor column width.
                if ( null == this.appearanceHolder || !this.appearanceHolder.HasAppearance || ! object.ReferenceEquals( value, this.appearanceHolder.Appearance ) )
                {
                    if ( null == this.appearanceHolder )
                    {
                        this.appearanceHolder = new AppearanceHolder( );
                        this.appearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
                    }
                    this.appearanceHolder.Collection = this.Appearances;
                    this.appearanceHolder.Appearance = value;
                    // If these dirty flags are left out, the heights and widths computed from the
                    // old appearance would stay in use until some other change invalidated them.
                    this.timeSlotHeightDirty = true;
                    this.AllDayEventManager.Dirty = true;
                    this.dayHeaderHeightDirty = true;
                    this.TimeSlotDescriptorAreaMetrics.WidthDirty = true;
                    this.Invalidate( );
                    this.NotifyPropChange( PropertyIds.Appearance );
                }
            }
        }

        /// <summary>
        /// Returns true if is set to a non-default value.
        /// </summary>
        [ 
        Browsable( false ),
        DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
        ]
        public bool HasAppearance
        {
            get
            {
                return null != this.appearanceHolder && this.appearanceHolder.HasAppearance;
            }
        }

        /// <summary>
        /// Determines whether to serialize the <see cref="Appearance"/> property.
        /// </summary>
        protected bool ShouldSerializeAppearance( )
        {
            return this.HasAppearance && this.appearanceHolder.ShouldSerialize( );
        }

        /// <summary>
        /// Used to reset the <see cref="Appearance"/> property to its default value.
        /// </summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public void ResetAppearance( )
        {
            if ( this.HasAppearance )
            {
                this.appearanceHolder.Reset( );
                this.ControlUIElement.Invalidate( );
            }
        }

        #endregion Appearance	
		
        #region AutoAppointmentDialog

        /// <summary>
        /// Returns or sets a value that determines if clicking on the time slot automatically displays a dialog where the new appointment information can be entered.
        /// </summary>
        /// <remarks>
        /// <p class="body">Determines whether clicking on an <see cref="UltraDayView"/>, <see cref="UltraWeekView"/>, <see cref="UltraMonthView"/> or <see cref="UltraTimelineView"/> automatically brings up 
        /// the <see cref="AppointmentEditorDialog"/>. This  property is applicable in the following areas of the schedule control:</p>
        /// <p class="body">
        /// <ul>
        /// <li><see cref="UltraDayView"/> - If <b>True</b>, double click creates a new appointment. If the Double ckick should just put the <see cref="UltraDayView"/> in edit mode, use the 
        /// <see cref="TemplateInPlaceEditInteractionOverride.InPlaceEditAction"/> of the <see cref="InPlaceEditInteractionOverride"/>.</li>
        /// <li><see cref="UltraWeekView"/> - If <b>True</b>, double click creates a new appointment. If the Double ckick should just put the <see cref="UltraWeekView"/> in edit mode, use the 
        /// <see cref="TemplateInPlaceEditInteractionOverride.InPlaceEditAction"/> of the <see cref="InPlaceEditInteractionOverride"/>.</li>
        /// <li><see cref="UltraMonthView"/> - If <b>True</b>, single click creates a new appointment.</li>
        /// <li><see cref="UltraTimelineView"/> - If <b>True</b>, any click creates a new appointment. If the click should just put the <see cref="UltraTimelineView"/> in edit mode, use the 
        /// <see cref="TemplateInPlaceEditInteractionOverride.InPlaceEditAction"/> of the <see cref="InPlaceEditInteractionOverride"/>.</li>
        /// </ul></p>
        /// <p class="body">
        /// Use <see cref="TemplateAddNewAppointmentInteractionOverride.CanAddNew"/> to prohibit creating new
        /// appointments using UI.
        /// </p>
        /// </remarks>
        [
        LocalizedDescription( "LD_UltraDayView_P_AutoAppointmentDialog" ),
        LocalizedCategory( "LC_Behavior" )
        ]
        public bool AutoAppointmentDialog
        {
            get
            {
                return this.autoAppointmentDialog;
            }
            set
            {
                if ( value != this.autoAppointmentDialog )
                {
                    this.autoAppointmentDialog = value;
                    this.NotifyPropChange( PropertyIds.AutoAppointmentDialog );
                }
            }
        }

        /// <summary>
        /// Determines whether to serialize the <see cref="AutoAppointmentDialog"/> property.
        /// </summary>
        protected bool ShouldSerializeAutoAppointmentDialog( ) { return !this.AutoAppointmentDialog; }

        /// <summary>
        /// Used to reset the <see cref="AutoAppointmentDialog"/> property to its default value.
        /// </summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public void ResetAutoAppointmentDialog( ) { this.AutoAppointmentDialog = true; }

        #endregion // AutoAppointmentDialog

        #region BackColor

        /// <summary>
        /// The background color of an <see cref="UltraDayView"/> (read-only).
        /// </summary>
        /// <remarks>
        /// <seealso cref="Appearance" />
        /// </remarks>
        [ Browsable( false ) ]
        [ EditorBrowsableAttribute( EditorBrowsableState.Never ) ]
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public new Color BackColor { get { return base.BackColor; } set { base.BackColor = value; } }

        #endregion // BackColor

        #region BackgroundImage
 
        /// <summary>
        /// Retrieves or sets the background image of a control (read-only).
        /// </summary>
        [ Browsable( false ) ]
        [ EditorBrowsableAttribute( EditorBrowsableState.Never ) ]
        public override System.Drawing.Image BackgroundImage { get { return base.BackgroundImage; } set { base.BackgroundImage = value; } }

        #endregion // BackgroundImage

        #region BorderStyle

        /// <summary>
        /// Returns or sets the border style of the <see cref="UltraDayView"/>.
        /// </summary>
        /// <remarks>
        /// <p class="body">The border style of the control. The default is <b>None</b>.</p>
        /// <p class="body">A "utility" member.</p>
        /// </remarks>
        [
        LocalizedDescription( "LD_UltraDayView_P_BorderStyle" ),        
        LocalizedCategory( "LC_Appearance" )
        ]
        public UIElementBorderStyle BorderStyle
        {
            get
            {
                return this.borderStyle;
            }
            set
            {
                if ( value != this.borderStyle )
                {
                    // validate the value
                    // 
                    if ( ! Enum.IsDefined( typeof( UIElementBorderStyle ), value ) )
                        throw new ArgumentOutOfRangeException( SR.GetString("LE_ArgumentOutOfRangeException_73"), value, SR.GetString("LE_V2_Exception_139"));

                    this.borderStyle = value;
                    // The border changes the space available to child elements, so their layout is
                    // rebuilt rather than just repainted.
                    this.ControlUIElement.DirtyChildElements( );
                    this.NotifyPropChange( PropertyIds.BorderStyle );
                }
            }
        }

        /// <summary>
        /// Determines whether to serialize the <see cref="BorderStyle"/> property.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        protected bool ShouldSerializeBorderStyle( ) { return this.borderStyle != UIElementBorderStyle.Default ? true : false; }

        /// <summary>
        /// Used to reset the <see cref="BorderStyle"/> property to its default value.
        /// </summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public void ResetBorderStyle( ) { this.BorderStyle = UIElementBorderStyle.Default; }

        #endregion // BorderStyle

        #region Cursor

        /// <summary>
        /// Not applicable to this behavior.
        /// </summary>
        [ Browsable( false ) ]
        [ EditorBrowsableAttribute( EditorBrowsableState.Never ) ]
        public override System.Windows.Forms.Cursor Cursor { get { return base.Cursor; } set { base.Cursor = value; } }

        #endregion // Cursor

        #region EditAppearance

        /// <summary>
        /// Returns or sets a value that determines the appearance of the selected appointment when it's in edit mode.
        /// </summary>
        /// <remarks>
        /// <p class="body">A "utility" member used in setting Scheduling Component properties. All properties that have an 'Appearance' suffix in
        /// their name are utility properties used to set Appearance-type Appearances in the <see cref="AppearanceTable"/> object. 
        /// The <see cref="AppearanceTable"/> object is accessed using the corresponding controls <see cref="UltraScheduleControlBase.Appearances"/>
        /// property. This property is implemented by the <see cref="UltraDayView"/>, <see cref="UltraWeekView"/>, <see cref="UltraMonthView"/>,
        /// <see cref="UltraTimelineView"/>, and <see cref="AppointmentEditorDialog"/> (which inherits from <see cref="UltraScheduleControlBase"/>).</p>
        /// </remarks>
        [
        LocalizedDescription( "LD_UltraDayView_P_EditAppearance" ),
        LocalizedCategory( "LC_Appearance" ),
        DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )
        ]
        public AppearanceBase EditAppearance
        {
            get
            {
                if ( null == this.editAppearanceHolder )
                {
                    this.editAppearanceHolder = new AppearanceHolder( );
                    this.editAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
                }
                this.editAppearanceHolder.Collection = this.Appearances;
                return this.editAppearanceHolder.Appearance;
            }
            set
            {
                if ( null == this.editAppearanceHolder || !this.editAppearanceHolder.HasAppearance || ! object.ReferenceEquals( value, this.editAppearanceHolder.Appearance ) )
                {
                    if ( null == this.editAppearanceHolder )
                    {
                        this.editAppearanceHolder = new AppearanceHolder( );
                        this.editAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
                    }
                    this.editAppearanceHolder.Collection = this.Appearances;
                    this.editAppearanceHolder.Appearance = value;
                    this.Invalidate( );
                    this.NotifyPropChange( PropertyIds.EditAppearance );
                }
            }
        }

        /// <summary>
        /// Returns true if is set to a non-default value.
        /// </summary>
        [ 
        Browsable( false ),
        DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
        ]
        public bool HasEditAppearance
        {
            get
            {
                return null != this.editAppearanceHolder && this.editAppearanceHolder.HasAppearance;
            }
        }

        /// <summary>
        /// Determines whether to serialize the <see cref="EditAppearance"/> property.
        /// </summary>
        protected bool ShouldSerializeEditAppearance( )
        {
            return this.HasEditAppearance && this.editAppearanceHolder.ShouldSerialize( );
        }

        /// <summary>
        /// Used to reset the <see cref="EditAppearance"/> property to its default value.
        /// </summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public void ResetEditAppearance( )
        {
            if ( this.HasEditAppearance )
            {
                this.editAppearanceHolder.Reset( );
            }
        }

        #endregion // EditAppearance

        #region EventManager

        [ Browsable( false ) ]
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public DayViewEventManager EventManager
        {
            get
            {
                // The event manager is created lazily and then reused, so every caller shares one
                // instance per control.
                if ( null == this.eventManager )
                    this.eventManager = new DayViewEventManager( this );

                return this.eventManager;
            }
        }
        
        #endregion // EventManager

        #region FirstVisibleTimeSlot

        /// <summary>
        /// The first time slot displayed in an <see cref="UltraDayView"/> is the one at the top of the scrolling time band. (read-only)
        /// </summary>
        /// <remarks>
        /// <p class="body">This property determines which time slot is displayed at the top of an <see cref="UltraDayView"/> control. The control displays the 
        /// maximum number of whole TimeSlots possible based on the view's current size starting from this time slot.</p>
        /// <seealso cref="UltraScheduleInfoBase.TotalVisibleTimeSlots"/>
        /// <seealso cref="UltraScheduleInfoBase.TotalTimeSlots"/>
        /// </remarks>
		[ Browsable( false ) ]
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public TimeSlot FirstVisibleTimeSlot
        {
            get
            {
				// FirstVisibleTimeSlotIndex must stay within the bounds of TimeSlots; this getter
				// does no range check of its own.
				return this.TimeSlots[ this.FirstVisibleTimeSlotIndex ];
            }
            set
            {
                // The value is dereferenced without a null check, so assigning null throws. Only
                // the index of the slot is used, not the slot object itself.
                if ( value.Index != this.FirstVisibleTimeSlotIndex )
                {
                    // Scrollbar metrics are reset before the index moves, so the new position is
                    // applied against freshly computed metrics.
                    this.ResetScrollbarMetrics( );
                    this.FirstVisibleTimeSlotIndex = value.Index;					
					this.NotifyPropChange(PropertyIds.FirstVisibleTimeSlot); 					
                }
            }
        }

        #endregion // FirstVisibleTimeSlot

        #region Font
 
        /// <summary>
        /// Retrieves or sets the font of a control (read-only).
        /// </summary>
        [ Browsable( false ) ]
        [ EditorBrowsableAttribute( EditorBrowsableState.Never ) ]
        public override System.Drawing.Font Font { get { return base.Font; } set { base.Font = value; } }

        #endregion // Font

        #region ForeColor

        /// <summary>
        /// Retrieves or sets the foreground color of a control (read-only).
        /// </summary>
        [ Browsable( false ) ]
        [ EditorBrowsableAttribute( EditorBrowsableState.Never ) ]
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public new Color ForeColor { get { return base.ForeColor; } set { base.ForeColor = value; } }

        #endregion // ForeColor

        #region ScrollbarVisible

        /// <summary>
        /// Controls the visibility of the scrollbar when it is displayed.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property returns or sets a value that determines if the scrollbar, when displayed, is visible.</p>
        /// <p class="body">If this property is set to '<b>False</b>', the end-user must manipulate the display of an <see cref="UltraDayView"/> by resizing the control or choosing a differnet <see cref="UltraDayViewBase.TimeSlotInterval"/>.</p>
        /// </remarks>
        [
        LocalizedDescription( "LD_UltraDayView_P_ScrollbarVisible" ),
        LocalizedCategory( "LC_Appearance" )
        ]
        public bool ScrollbarVisible
        {
            get
            {
                return this.scrollbarVisible;
            }
            set
            {
                if ( value != this.scrollbarVisible )
                {
                    this.scrollbarVisible = value;
                    // Showing or hiding the scrollbar changes the space left for the day area, so
                    // child elements are rebuilt.
                    this.ControlUIElement.DirtyChildElements( );
                    this.NotifyPropChange( PropertyIds.ScrollbarVisible ); 
                }
            }
        }

        /// <summary>
        /// Determines whether to serialize the <see cref="ScrollbarVisible"/> property.
        /// </summary>
        protected bool ShouldSerializeScrollbarVisible( ) { return !scrollbarVisible; }

        /// <summary>
        /// Used to reset the <see cref="ScrollbarVisible"/> property to its default value.
        /// </summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public void ResetScrollbarVisible( ) { this.scrollbarVisible = true; }

        #endregion // ScrollbarVisible

        #region HideTimeSlotDescriptorArea

        /// <summary>
        /// Returns or sets a value that determines whether the left column of the in the <see cref="UltraDayView"/> is visible.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property is used to determine whether the left column of the <see cref="UltraDayView"/> displays the time for each row. If the time descriptor area is shown,
        /// the normal scrolling physics are altered slightly to move in increments of 2 rows since the first row of each day has the time displayed in it's left corner.</p>
        /// </remarks>
        [
        LocalizedDescription( "LD_UltraDayView_P_HideTimeSlotDescriptorArea" ),
        LocalizedCategory( "LC_Appearance" )
        ]
        public bool HideTimeSlotDescriptorArea
        {
            get
            {
                return this.hideTimeSlotDescriptorArea;
            }
            set
            {
                if ( value != this.hideTimeSlotDescriptorArea )
                {
                    this.hideTimeSlotDescriptorArea = value;

                    // Hiding or showing the left column changes the width available for days, so
                    // the cached width and the child layout are both dirtied.
                    this.TimeSlotDescriptorAreaMetrics.WidthDirty = true;
                    this.ControlUIElement.DirtyChildElements( );

                    this.NotifyPropChange( PropertyIds.HideTimeSlotDescriptorArea );
                }
            }
        }

        /// <summary>
        /// Determines whether to serialize the <see cref="HideTimeSlotDescriptorArea"/> property.
        /// </summary>
        protected bool ShouldSerializeHideTimeSlotDescriptorArea( ) { return hideTimeSlotDescriptorArea; }

        /// <summary>
        /// Used to reset the <see cref="HideTimeSlotDescriptorArea"/> property to its default value.
        /// </summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public void ResetHideTimeSlotDescriptorArea( ) { this.hideTimeSlotDescriptorArea = false; }

        #endregion // HideTimeSlotDescriptorArea

        #region IdleTimeBarColor

        /// <summary>
        /// Returns or sets the color of the bar showing idle time. Idle time is time that 
        /// falls outside of the office hours if office hours are specified.
        /// </summary>
        /// <remarks>
        /// <p class="note">Note: Default value of this property is white, however, be aware that 
        /// days that are idle are are painted in the non-working-hour time slot color. If the time
        /// slot color differs from the idle time bar color, this appearance will lead to 
        /// double-painted borders, which can cause a poor visual appearance.</p>
        /// 
        /// <p class="body">A "utility" member.</p>
        /// </remarks>
        [
        LocalizedDescription( "LD_UltraDayView_P_IdleTimeBarColor" ),
        LocalizedCategory( "LC_Appearance" )
        ]
        public Color IdleTimeBarColor
        {
            get
            {
                return this.idleTimeBarColor;
            }
            set
            {
                if ( value != this.idleTimeBarColor )
                {
                    this.idleTimeBarColor = value;
                    this.Invalidate( );
                    this.NotifyPropChange( PropertyIds.IdleTimeBarColor );
                }
            }
        }

        /// <summary>
        /// Determines whether to serialize the <see cref="IdleTimeBarColor"/> property.
        /// </summary>
        protected bool ShouldSerializeIdleTimeBarColor( ) { return this.idleTimeBarColor != Color.White; }

        /// <summary>
        /// Used to reset the <see cref="IdleTimeBarColor"/> property to its default value.
        /// </summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public void ResetIdleTimeBarColor( ) { this.IdleTimeBarColor = Color.White; }

        #endregion // IdleTimeBarColor

        #region KeyActionMappings

        /// <summary>
        /// Gets the object whose members control custom key mappings (read-only). 
        /// </summary>
        /// <remarks>
        /// <p class="body">Custom mappings cause the specified keys to execute the corresponding key action. The default custom key mappings set is null.</p>
        /// </remarks>
        /// <seealso cref="UltraGrid.KeyActionMappings"/>
        /// <seealso cref="UltraActionManagerKeyActionMappings"/>
        /// <seealso cref="UltraGridKeyActionMappings"/>
        /// <seealso cref="UltraMonthViewKeyActionMappings"/>
        /// <seealso cref="UltraWeekViewKeyActionMappings"/>
        /// <seealso cref="UltraTimelineViewKeyActionMappings"/>
        /// <seealso cref="UltraCalendarInfo.KeyActionMappings"/> 
        [ 
        Browsable( false ),
        DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
        ]
		public UltraDayViewKeyActionMappings KeyActionMappings
		{
			get				
			{	
				// Mappings are created on first access and reused after that.
				if (this.keyActionMappings == null)
					this.keyActionMappings = new UltraDayViewKeyActionMappings();
				return this.keyActionMappings;
			}
		}

        #endregion // KeyActionMappings

        #region MinimumVisibleTimeSlots
        
        /// <summary>
        /// Returns or sets a number that determines the minimum number of time slots the <see cref="UltraDayView"/> will display.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property returns or sets a minimum number of time slots that can be displayed by an <see cref="UltraDayView"/>. As the control gets smaller, the user 
        /// will be presented with vertical scrollbar thumbs as appropriate. If the minimum number of time slots is greater than or equal to the total number of time slots, no 
        /// vertical scrollbar thumbs will be displayed and the <see cref="UltraDayView"/> will be as small as possible while displaying all of the time slots.</p>
        /// </remarks>
        [Description("The minimum number of time slots that should be displayed.")]
        [LocalizedCategory("LC_Appearance"), 
        DefaultValue( 0 )]
		public int MinimumVisibleTimeSlots
		{
			get { return this.minimumVisibleTimeSlots; }
			set
			{
				if ( this.minimumVisibleTimeSlots != value )
				{
					// Negative values are rejected before the initialization check, so an invalid
					// value throws even while the component is initializing.
					if ( value < 0 )
						throw new ArgumentOutOfRangeException( "value", value, "Value must be at least '0'" );

					// Don't bother if component is initializing.
					//
					if ( ! this.isInitializingComponent )
					{
						// A relayout is forced only when the new minimum exceeds the slots
						// currently visible, or when the minimum shrinks while the all-day area is
						// taller than the day area. This comparison needs the old value, which is
						// why the field is assigned only afterwards.
						if ( value > this.TotalVisibleTimeSlots || 
							 ( value < this.minimumVisibleTimeSlots && this.AllDayEventManager.AllDayEventAreaHeight > this.DayAreaHeight ) )
						{
							// Scrollbar metrics and all cached heights are recomputed because the
							// minimum slot count changes how much room each part of the view gets.
							this.ResetScrollbarMetrics( );
							this.TimeSlotDescriptorAreaMetrics.HeightDirty = true;
							this.dayHeaderHeightDirty = true;
							this.timeSlotHeightDirty = true;
							this.ControlUIElement.DirtyChildElements( );
						}
					}

					// This is stored even during initialization, when no layout work is done, so
					// the value is still in place once initialization ends.
					this.minimumVisibleTimeSlots = value;
					this.NotifyPropChange( PropertyIds.MinimumVisibleTimeSlots ); 
				}
			}
		}

		#region MinimumVisibleTimeSlotsResolved

		private int MinimumVisibleTimeSlotsResolved
		{
			get
			{
				// Clamps the minimum to the number of slots that actually exist. For example, a
				// minimum of 100 with 96 total slots resolves to 96.
				return this.MinimumVisibleTimeSlots > this.TotalTimeSlots ? this.TotalTimeSlots : this.MinimumVisibleTimeSlots;
			}
		}

		#endregion // MinimumVisibleTimeSlotsResolved

        #endregion // MinimumVisibleTimeSlots

        #region NonWorkingHourTimeSlotAppearance

        /// <summary>
        /// Returns or sets a value that determines the appearance of the non-working hour time slots in the <see cref="UltraDayView"/>.
        /// </summary>
        /// <remarks>
        /// <p class="body">A "utility" member used in setting Scheduling Component properties. All properties that have an 'Appearance' suffix in
        /// their name are utility properties used to set Appearance-type Appearances in the <see cref="AppearanceTable"/> object. 
        /// The <see cref="AppearanceTable"/> object is accessed using the corresponding controls <see cref="UltraScheduleControlBase.Appearances"/>
        /// property. This property is implemented by the <see cref="UltraDayView"/>, <see cref="UltraWeekView"/>, <see cref="UltraMonthView"/>,
        /// <see cref="UltraTimelineView"/>, and <see cref="AppointmentEditorDialog"/> (which inherits from <see cref="UltraScheduleControlBase"/>).</p>
        /// <p class="note"><b>Note</b> The time slot painting overrids the background painting of the <see cref="UltraScheduleControlBase.Appearance"/>. If
        /// the <see cref="TimeSlotDescriptorAreaBackColor"/> is set to the same color as the background color, then the color will be hidden behind the drawing of the time
        /// slots and not be visible.</p>
        /// </remarks>
        [
        LocalizedDescription( "LD_UltraDayView_P_NonWorkingHourTimeSlotAppearance" ),
        LocalizedCategory( "LC_Appearance" ),
        DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )
        ]
        public AppearanceBase NonWorkingHourTimeSlotAppearance
        {
            get
            {
                if ( null == this.nonWorkingHourTimeSlotAppearanceHolder )
                {
                    this.nonWorkingHourTimeSlotAppearanceHolder = new AppearanceHolder( );
                    this.nonWorkingHourTimeSlotAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
                }
                this.nonWorkingHourTimeSlotAppearanceHolder.Collection = this.Appearances;
                return this.nonWorkingHourTimeSlotAppearanceHolder.Appearance;
            }
            set
            {
                if ( null == this.nonWorkingHourTimeSlotAppearanceHolder || !this.nonWorkingHourTimeSlotAppearanceHolder.HasAppearance || ! object.ReferenceEquals( value, this.nonWorkingHourTimeSlotAppearanceHolder.Appearance ) )
                {
                    if ( null == this.nonWorkingHourTimeSlotAppearanceHolder )
                    {
                        this.nonWorkingHourTimeSlotAppearanceHolder = new AppearanceHolder( );
                        this.nonWorkingHourTimeSlotAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
                    }
                    this.nonWorkingHourTimeSlotAppearanceHolder.Collection = this.Appearances;
                    this.nonWorkingHourTimeSlotAppearanceHolder.Appearance = value;
                    this.Invalidate( );
                    this.NotifyPropChange( PropertyIds.NonWorkingHourTimeSlotAppearance );
                }
            }
        }

        /// <summary>
        /// Returns true if is set to a non-default value.
        /// </summary>
        [ 
        Browsable( false ),
        DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
        ]
        public bool HasNonWorkingHourTimeSlotAppearance
        {
            get
            {
                return null != this.nonWorkingHourTimeSlotAppearanceHolder && this.nonWorkingHourTimeSlotAppearanceHolder.HasAppearance;
            }
        }

        /// <summary>
        /// Determines whether to serialize the <see cref="NonWorkingHourTimeSlotAppearance"/> property.
        /// </summary>
        protected bool ShouldSerializeNonWorkingHourTimeSlotAppearance( )
        {
            return this.HasNonWorkingHourTimeSlotAppearance && this.nonWorkingHourTimeSlotAppearanceHolder.ShouldSerialize( );
        }

        /// <summary>
        /// Used to reset the <see cref="NonWorkingHourTimeSlotAppearance"/> property to its default value.
        /// </summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public void ResetNonWorkingHourTimeSlotAppearance( )
        {
            if ( this.HasNonWorkingHourTimeSlotAppearance )
            {
                this.nonWorkingHourTimeSlotAppearanceHolder.Reset( );
            }
        }

        #endregion // NonWorkingHourTimeSlotAppearance

        #region SelectedVisibleDayAppearance

        /// <summary>
        /// Returns or sets a value that determines the appearance of the selected visible day(s) of the <see cref="UltraDayView"/>.
        /// </summary>
        /// <remarks>
        /// <p class="body">A "utility" member used in setting Scheduling Component properties. All properties that have an 'Appearance' suffix in
        /// their name are utility properties used to set Appearance-type Appearances in the <see cref="AppearanceTable"/> object. 
        /// The <see cref="AppearanceTable"/> object is accessed using the corresponding controls <see cref="UltraScheduleControlBase.Appearances"/>
        /// property. This property is implemented by the <see cref="UltraDayView"/>, <see cref="UltraWeekView"/>, <see cref="UltraMonthView"/>,
        /// <see cref="UltraTimelineView"/>, and <see cref="AppointmentEditorDialog"/> (which inherits from <see cref="UltraScheduleControlBase"/>).</p>
        /// </remarks>
        [
        LocalizedDescription( "LD_UltraDayView_P_SelectedVisibleDayAppearance" ),
        LocalizedCategory( "LC_Appearance" ),
        DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )
        ]
        public AppearanceBase SelectedVisibleDayAppearance
        {
            get
            {
                if ( null == this.selectedVisibleDayAppearanceHolder )
                {
                    this.selectedVisibleDayAppearanceHolder = new AppearanceHolder( );
                    this.selectedVisibleDayAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
                }
                this.selectedVisibleDayAppearanceHolder.Collection = this.Appearances;
                return this.selectedVisibleDayAppearanceHolder.Appearance;
            }
            set
            {
                if ( null == this.selectedVisibleDayAppearanceHolder || !this.selectedVisibleDayAppearanceHolder.HasAppearance || ! object.ReferenceEquals( value, this.selectedVisibleDayAppearanceHolder.Appearance ) )
                {
                    if ( null == this.selectedVisibleDayAppearanceHolder )
                    {
                        this.selectedVisibleDayAppearanceHolder = new AppearanceHolder( );
                        this.selectedVisibleDayAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
                    }
                    this.selectedVisibleDayAppearanceHolder.Collection = this.Appearances;
                    this.selectedVisibleDayAppearanceHolder.Appearance = value;
                    this.Invalidate( );
                    this.NotifyPropChange( PropertyIds.SelectedVisibleDayAppearance );
                }
            }
        }

        /// <summary>
        /// Returns true if is set to a non-default value.
        /// </summary>
        [ 
        Browsable( false ),
        DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
        ]
        public bool HasSelectedVisibleDayAppearance
        {
            get
            {
                return null != this.selectedVisibleDayAppearanceHolder && this.selectedVisibleDayAppearanceHolder.HasAppearance;
            }
        }

        /// <summary>
        /// Determines whether to serialize the <see cref="SelectedVisibleDayAppearance"/> property.
        /// </summary>
        protected bool ShouldSerializeSelectedVisibleDayAppearance( )
        {
            return this.HasSelectedVisibleDayAppearance && this.selectedVisibleDayAppearanceHolder.ShouldSerialize( );
        }

        /// <summary>
        /// Used to reset the <see cref="SelectedVisibleDayAppearance"/> property to its default value.
        /// </summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public void ResetSelectedVisibleDayAppearance( )
        {
            if ( this.HasSelectedVisibleDayAppearance )
            {
                this.selectedVisibleDayAppearanceHolder.Reset( );
            }
        }

        #endregion // SelectedVisibleDayAppearance

        #region SelectedTimeSlotAppearance

        /// <summary>
        /// Returns or sets a value that determines the appearance of a selected time slot.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property returns or sets a value that specifies the appearance of a user-selected time slot. A user can select one of more time slots by clicking 
        /// the left mouse button on an <see cref="UltraDayView"/> while holding down the SHIFT key or dragging the mouse with the left mouse button pressed over one or 
        /// more time slots. The selected time slots then appear with the value set in this property.</p>
        /// <p class="body">A "utility" member used in setting Scheduling Component properties. All properties that have an 'Appearance' suffix in
        /// their name are utility properties used to set Appearance-type Appearances in the <see cref="AppearanceTable"/> object. 
        /// The <see cref="AppearanceTable"/> object is accessed using the corresponding controls <see cref="UltraScheduleControlBase.Appearances"/>
        /// property. This property is implemented by the <see cref="UltraDayView"/>, <see cref="UltraWeekView"/>, <see cref="UltraMonthView"/>,
        /// <see cref="UltraTimelineView"/>, and <see cref="AppointmentEditorDialog"/> (which inherits from <see cref="UltraScheduleControlBase"/>).</p>
        /// </remarks>
        [
        LocalizedDescription( "LD_UltraDayView_P_SelectedTimeSlotAppearance" ),
        LocalizedCategory( "LC_Appearance" ),
        DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )
        ]
        public AppearanceBase SelectedTimeSlotAppearance
        {
            get
            {
                if ( null == this.selectedTimeSlotAppearanceHolder )
                {
                    this.selectedTimeSlotAppearanceHolder = new AppearanceHolder( );
                    this.selectedTimeSlotAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
                }
                this.selectedTimeSlotAppearanceHolder.Collection = this.Appearances;
                return this.selectedTimeSlotAppearanceHolder.Appearance;
            }
            set
            {
                if ( null == this.selectedTimeSlotAppearanceHolder || !this.selectedTimeSlotAppearanceHolder.HasAppearance || ! object.ReferenceEquals( value, this.selectedTimeSlotAppearanceHolder.Appearance ) )
                {
                    if ( null == this.selectedTimeSlotAppearanceHolder )
                    {
                        this.selectedTimeSlotAppearanceHolder = new AppearanceHolder( );
                        this.selectedTimeSlotAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
                    }
                    this.selectedTimeSlotAppearanceHolder.Collection = this.Appearances;
                    this.selectedTimeSlotAppearanceHolder.Appearance = value;
                    this.Invalidate( );
                    this.NotifyPropChange( PropertyIds.SelectedTimeSlotAppearance );
                }
            }
        }

        /// <summary>
        /// Returns true if is set to a non-default value.
        /// </summary>
        [ 
        Browsable( false ),
        DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
        ]
        public bool HasSelectedTimeSlotAppearance
        {
            get
            {
                return null != this.selectedTimeSlotAppearanceHolder && this.selectedTimeSlotAppearanceHolder.HasAppearance;
            }
        }

        /// <summary>
        /// Determines whether to serialize the <see cref="SelectedTimeSlotAppearance"/> property.
        /// </summary>
        protected bool ShouldSerializeSelectedTimeSlotAppearance( )
        {
            return this.HasSelectedTimeSlotAppearance && this.selectedTimeSlotAppearanceHolder.ShouldSerialize( );
        }

        /// <summary>
        /// Used to reset the <see cref="SelectedTimeSlotAppearance"/> property to its default value.
        /// </summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public void ResetSelectedTimeSlotAppearance( )
        {
            if ( this.HasSelectedTimeSlotAppearance )
            {
                this.selectedTimeSlotAppearanceHolder.Reset( );
            }
        }
        
        #endregion // SelectedTimeSlotAppearance

        #region SelectedTimeSlotRange
        
        /// <summary>
        /// This property returns the selection status of the time slots.
        /// </summary>
        [ Browsable( false )]
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public SelectedTimeSlotRange SelectedTimeSlotRange
        {
            get
            {
                // The first read creates a default range, so this property never returns null.
                // CurrentState reads the field instead, to avoid this side effect.
                if ( null == this.selectedTimeSlotRange )
                    this.SetDefaultSelectedTimeSlotRange();

                return this.selectedTimeSlotRange;
            }
        }
        #endregion // SelectedTimeSlotRange

        #region SelectedVisibleDays

        /// <summary>
        /// Returns the collection of selected visible days for an <see cref="UltraDayView"/> control. (read-only)
        /// </summary>
        /// <remarks>
        /// <p class="body">Read/write.</p>
        /// </remarks>
        [ 
        Infragistics.Shared.LocalizedDescription("LD_UltraDayView_P_SelectedVisibleDays"),
        Infragistics.Shared.LocalizedCategory("LC_Misc"), 
        Browsable( false ),
        DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
        ]
        public VisibleDaysCollection SelectedVisibleDays
        {
            get
            {
                // The collection is created on first access and tied to this control; later calls
                // return the same instance.
                if ( null == this.selectedVisibleDays )
                    this.selectedVisibleDays = new VisibleDaysCollection( this );

                return this.selectedVisibleDays;
            }
        }

        #endregion // SelectedVisibleDays

        #region TimeSlotDescriptorAppearance

        /// <summary>
        /// Returns or sets a value that determines the appearance of time slot descriptors in an <see cref="UltraDayView"/> control.
        /// </summary>
        /// <remarks>
        /// <p class="body">A "utility" member used in setting Scheduling Component properties. All properties that have an 'Appearance' suffix in
        /// their name are utility properties used to set Appearance-type Appearances in the <see cref="AppearanceTable"/> object. 
        /// The <see cref="AppearanceTable"/> object is accessed using the corresponding controls <see cref="UltraScheduleControlBase.Appearances"/>
        /// property. This property is implemented by the <see cref="UltraDayView"/>, <see cref="UltraWeekView"/>, <see cref="UltraMonthView"/>,
        /// <see cref="UltraTimelineView"/>, and <see cref="AppointmentEditorDialog"/> (which inherits from <see cref="UltraScheduleControlBase"/>).</p>
        /// </remarks>
        [
        LocalizedDescription("LD_UltraDayView_P_TimeSlotDescriptorAppearance"),
        LocalizedCategory("LC_Appearance"),
        DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )
        ]
        public AppearanceBase TimeSlotDescriptorAppearance
        {
            get
            {
                if ( null == this.timeSlotDescriptorAppearanceHolder )
                {
                    this.timeSlotDescriptorAppearanceHolder = new AppearanceHolder( );
                    this.timeSlotDescriptorAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
                }
                this.timeSlotDescriptorAppearanceHolder.Collection = this.Appearances;
                return this.timeSlotDescriptorAppearanceHolder.Appearance;
            }
            set
            {
                if ( null == this.timeSlotDescriptorAppearanceHolder || !this.timeSlotDescriptorAppearanceHolder.HasAppearance || ! object.ReferenceEquals( value, this.timeSlotDescriptorAppearanceHolder.Appearance ) )
                {
                    if ( null == this.timeSlotDescriptorAppearanceHolder )
                    {
                        this.timeSlotDescriptorAppearanceHolder = new AppearanceHolder( );
                        this.timeSlotDescriptorAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
                    }
                    this.timeSlotDescriptorAppearanceHolder.Collection = this.Appearances;
                    this.timeSlotDescriptorAppearanceHolder.Appearance = value;
                    this.Invalidate( );
                    this.NotifyPropChange( PropertyIds.TimeSlotDescriptorAppearance );
                }
            }
        }

        /// <summary>
        /// Returns true if is set to a non-default value.
        /// </summary>
        [ 
        Browsable( false ),
        DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
        ]
        public bool HasTimeSlotDescriptorAppearance
        {
            get
            {
                return null != this.timeSlotDescriptorAppearanceHolder && this.timeSlotDescriptorAppearanceHolder.HasAppearance;
            }
        }

        /// <summary>
        /// Determines whether to serialize the <see cref="TimeSlotDescriptorAppearance"/> property.
        /// </summary>
        protected bool ShouldSerializeTimeSlotDescriptorAppearance( )
        {
            return this.HasTimeSlotDescriptorAppearance && this.timeSlotDescriptorAppearanceHolder.ShouldSerialize( );
        }

        /// <summary>
        /// Used to reset the <see cref="TimeSlotDescriptorAppearance"/> property to its default value.
        /// </summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public void ResetTimeSlotDescriptorAppearance( )
        {
            if ( this.HasTimeSlotDescriptorAppearance )
            {
                this.timeSlotDescriptorAppearanceHolder.Reset( );
            }
        }
        
        #endregion // TimeSlotDescriptorAppearance

        #region TimeSlotInterval

        /// <summary>
        /// Gets or sets the size of a time slot in days.
        /// </summary>
        /// <remarks>
        /// <p class="body">A time slot is an arbitrary portion of a day which is used to schedule 
        /// appointments. The default is 15 minutes but other common values are 1 hour, 30 minutes, 5 minutes, etc.</p>
        /// </remarks>
        [
        LocalizedDescription("LD_UltraDayView_P_TimeSlotInterval"),
        LocalizedCategory("LC_Appearance")
        ]
        public TimeSlotInterval TimeSlotInterval
        {
            get
            {
                return this.timeSlotInterval;
            }
            set
            {
                if ( value != this.timeSlotInterval )
                {
                    // Only defined enum members are accepted. A value cast from an arbitrary
                    // integer throws instead of being stored.
                    if ( ! Enum.IsDefined( typeof( TimeSlotInterval ), value ) )
                        throw new ArgumentException();

                    this.timeSlotInterval = value;

                    // reset the time slot collection, create a new instance when ever timeslotinterval
                    // changes.
                    //
                    if ( null != this.timeSlots && this.timeSlots.TimeSlotInterval != value )
                    {
                        this.timeSlots.SubObjectPropChanged -=	new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
                        // Setting the collection to null lets the TimeSlots getter rebuild it
                        // lazily with the new interval. For example, 15-minute slots divide a
                        // 24-hour day into 96 slots, while 30-minute slots give 48.
                        this.timeSlots = null;
                    }

                    // Changing the slot length changes the slot count and the slot height, so the
                    // scroll range, the descriptor column sizes, the header height and the slot
                    // height must all be recomputed.
                    this.ResetScrollbarMetrics( );
                    this.TimeSlotDescriptorAreaMetrics.WidthDirty = true;
                    this.TimeSlotDescriptorAreaMetrics.HeightDirty = true;
                    this.dayHeaderHeightDirty = true;
                    this.timeSlotHeightDirty = true;
                    this.ControlUIElement.DirtyChildElements( );

                    this.NotifyPropChange( PropertyIds.TimeSlotInterval );
                }
            }
        }

        /// <summary>
        /// Determines whether to serialize the <see cref="TimeSlotInterval"/> property.
        /// </summary>
        protected bool ShouldSerializeTimeSlotInterval( ) 
        { 
            // Fifteen minutes is the default interval, and any other interval is serialized.
            return this.timeSlotInterval != Infragistics.Win.UltraWinSchedule.TimeSlotInterval.FifteenMinutes; 
        }

        /// <summary>
        /// Used to reset the <see cref="TimeSlotInterval"/> property to its default value.
        /// </summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public void ResetTimeSlotInterval( ) { this.TimeSlotInterval = Infragistics.Win.UltraWinSchedule.TimeSlotInterval.FifteenMinutes; }
        #endregion // TimeSlotInterval

        #region TimeSlots

        /// <summary>
        /// Returns the collection of time slots in an <see cref="UltraDayView"/> control. (read-only)
        /// </summary>
        /// <remarks>
        /// <p class="body">This collection contains <see cref="TimeSlot"/> objects representing every possible unit of time which can be presented in 
        /// an <see cref="UltraDayView"/>. The <see cref="TimeSlot"/> class contains properties that describe the smallest addressable portion of 
        /// time used in an <see cref="UltraDayView"/>, such as time, time zone, and associated appointment information.</p>
        /// </remarks>
        [ 
        LocalizedDescription("LD_UltraDayView_P_TimeSlots"),
        LocalizedCategory("LC_Appearance"), 
        DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ), 
		Browsable( false )
        ]
        public TimeSlotsCollection TimeSlots
        { 
            get 
            {     
                if ( null == this.timeSlots )
                {
                    // The collection is created with the interval that is current at this moment.
                    // The TimeSlotInterval setter relies on this lazy creation after it clears the
                    // collection.
                    this.timeSlots = new TimeSlotsCollection( this, this.timeSlotInterval );
                    // The collection is subscribed once, when it is created. The TimeSlotInterval
                    // setter removes this subscription before it discards the collection.
                    this.timeSlots.SubObjectPropChanged +=	new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );    
                }

                return this.timeSlots; 
            }
        }

        #endregion // TimeSlots
    }
}
