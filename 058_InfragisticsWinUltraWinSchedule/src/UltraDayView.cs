namespace Infragistics.Win.UltraWinSchedule
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Design;
    using System.IO;
    using System.Windows.Forms;
    using Act.Shared.Diagnostics;
    using Infragistics.Shared;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinScrollBar;
    using Infragistics.Win.UltraWinSchedule.DayView;
    using System.Security;

    #region UltraDayView
    /// <summary>
    /// UltraDayView Class handles day view appointments.
    /// </summary>
    [Designer(typeof(UltraControlDesigner)), ToolboxBitmap(typeof(UltraDayView)), DefaultProperty("TimeSlotInterval"), DefaultEvent("BeforeTimeSlotSelectionChanged")]
    [System.ComponentModel.LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider))]
    public partial class UltraDayView : UltraScheduleControlBase, Infragistics.Shared.IUltraLicensedComponent, ISelectionManager, IInPlaceTextBoxOwner, System.ComponentModel.ISupportInitialize, ISilentTextBoxOwner
    {

        #region Private Members

        #region Instance Variables

        private Rectangle scrollRect;
        private Rectangle headerRect;
        private Rectangle timeSlotDescriptorRect;
        private bool debugging = false;
        private UltraLicense license;
        private UltraDayViewUIElement mainElement;
        private UIElementBorderStyle borderStyle;

        // appearances
        private AppearanceHolder appearanceHolder;
        private AppearanceHolder allDayEventAreaAppearanceHolder;
        private AppearanceHolder editAppearanceHolder;
        private AppearanceHolder nonWorkingHourTimeSlotAppearanceHolder;
        private AppearanceHolder workingHourTimeSlotAppearanceHolder;
        private AppearanceHolder selectedVisibleDayAppearanceHolder;
        private AppearanceHolder selectedTimeSlotAppearanceHolder;
        private AppearanceHolder timeSlotDescriptorAppearanceHolder;

        private System.Drawing.Color timeSlotDescAreaDivLineColor = Color.Black;

        private TimeSlotsCollection timeSlots;
        private int firstVisibleTimeSlotIndex;

        private Color idleTimeBarColor = Color.White;

        private TimeSlotInterval timeSlotInterval = Infragistics.Win.UltraWinSchedule.TimeSlotInterval.FifteenMinutes;
        private int timeSlotHeight = 0;
        private bool timeSlotHeightDirty = true;
        private bool inTimeSlotHeight_get = false;

        private TimeSlotDescriptorAreaMetrics timeSlotDescriptorAreaMetrics = null;

        private int dayHeaderHeight = 0;
        private bool dayHeaderHeightDirty = true;

        private VisibleDaysCollection visibleDays;
        private VisibleDaysCollection selectedVisibleDays;

        private byte[] dayExtraWidth = new byte[VisibleDaysCollection.MAX_VISIBLE_DAYS];
        private int dayExtraWidthBasedOnCount = -1;
        private int dayExtraWidthBasedOnControlWidth = -1;

        internal ScrollBarInfo scrollBar;
        private bool resetScrollBarMetrics = true;

        private CalendarInfoChangedEventHandler calendarInfoChangedEventHandler;
        private CalendarLookChangedEventHandler calendarLookChangedEventHandler;

        private Image reminderImage;
        private Image moreItemsUpImage;
        private Image moreItemsDownImage;
        private Cursor dragCursor, dragPlusCursor;

        private bool showMoreItemsUpIndicator;
        private bool showMoreItemsDownIndicator;

        internal Color CurrentTimeColor = Color.FromArgb(0x00, 0xB1, 0x9E);

        #endregion //Instance Variables

        #region Member Variables

        // appointments and held objects
        private DayViewEventManager eventManager;
        private AllDayEventManager allDayEventManager;

        private AppointmentResizeData apptResizeData;
        private AppointmentDragData appointmentDragData;

        // time slot ranges
        private SelectableTimeSlot timeSlotPivot;
        private SelectableTimeSlot lastTimeSlotSelectedViaDrag;

        private SelectedTimeSlotRange selectedTimeSlotRange;

        // the selection of slots is being performed
        private bool selectingTimeSlots = false;

        // visible day ranges
		private VisibleDay visibleDayPivot;
		private VisibleDay firstVisibleDaySelected;
		private VisibleDay lastVisibleDaySelected;

		// appointments
		private Appointment appointmentPivot;
		private Holiday holidayPivot;
        private bool selectAppointmentReceived = false;
        private bool appointmentsWereDragged = false;
        private bool doubleClickReceived = false;

        private Infragistics.Win.ToolTip toolTip = null;

        private InPlaceApptEditManager inPlaceApptEditManager;

        private UltraDayViewKeyActionMappings keyActionMappings = null;
        private bool selectedDaysChangeTriggeredInternally = false;

        private bool hideTimeSlotDescriptorArea = false;
        private bool initializing = false;
        private int minimumVisibleTimeSlots = 0;
        private bool isInitializingComponent = false;
        private ScrollEventHandler scrollHandler;
        private EventHandler scrollValueChangedHandler;
        private Rectangle _currentTimeRectangle;
        private bool useAsTimeSelectionComboControl = false;
        private bool autoAppointmentDialog = true;
        private bool scrollbarVisible = true;

        #endregion //Member Variables

        #endregion //Private Members

        #region Time Slot Range Selection

        /// <summary>
        /// Occurs after a range of more than one time slot has been selected with the mouse.
        /// </summary>
        public event EventHandler TimeSlotRangeSelectionCompleted;

        /// <summary>
        /// Raised only from OnTimeSlotMouseUp, and only when the selection spans more than one
        /// slot.
        /// </summary>
        private void OnTimeSlotRangeSelectionCompleted()
        {
            if ( this.TimeSlotRangeSelectionCompleted != null )
                this.TimeSlotRangeSelectionCompleted( this, EventArgs.Empty );
        }

        internal void OnTimeSlotMouseUp()
        {
            // A selection whose start and end slot indexes are equal is a single slot and does not
            // count as a completed range.
            if ( this.selectedTimeSlotRange.StartDateTimeSlotIndex != this.selectedTimeSlotRange.EndDateTimeSlotIndex )
                this.OnTimeSlotRangeSelectionCompleted();
        }

        /// <summary>
        /// Only clicks on the more-items indicator images are acted on; any other element,
        /// including a non-image, is ignored. The images are matched by reference, so a different
        /// Image instance with the same picture does not match.
        /// </summary>
        internal void OnTimeSlotClicked( UIElement sender )
        {
            ImageUIElement imageElement = sender as ImageUIElement;

            if ( imageElement == null )
                return;

            if ( object.ReferenceEquals( imageElement.Image, this.MoreItemsDownImage ) )
            {
                this.PerformActionSelectNextOffScreenAppt( false );
                return;
            }

            if ( object.ReferenceEquals( imageElement.Image, this.MoreItemsUpImage ) )
                this.PerformActionSelectNextOffScreenAppt( true );
        }

        /// <summary>
        /// Pages up or down toward appointments that are off screen. Returns false without
        /// scrolling when there is no CalendarInfo or no appointments at all.
        /// </summary>
        private bool PerformActionSelectNextOffScreenAppt( bool scrollUp )
        {
            if ( this.CalendarInfo == null )
                return false;

            // When the control is used as a time-selection combo, the indicator moves focus to the
            // next control in the parent instead of paging.
            if ( this.useAsTimeSelectionComboControl )
            {
                this.Parent.SelectNextControl( this, true, true, true, true );
                return false;
            }

            if ( this.CalendarInfo.Appointments.Count == 0 )
                return false;

            if ( scrollUp )
                return this.PerformActionPageUp( false, false );

            return this.PerformActionPageDown( false, false );
        }

        #endregion // Time Slot Range Selection

        #region Constructors and Destructors

        /// <summary>
        /// Creates an instance of UltraDayView.
        /// </summary>
        public UltraDayView()
        {
            try
            {
                // LicenseManager.Validate can throw FileNotFoundException; it is traced and
                // construction carries on with a null license.
                this.license = System.ComponentModel.LicenseManager.Validate(typeof(UltraDayView), this) as Infragistics.Shared.UltraLicense;
            }
            catch (FileNotFoundException ex)
            {
                global::Act.Shared.Diagnostics.Trace.WriteLine(ex, global::Act.Shared.Diagnostics.TraceCategory.Schedule, System.Diagnostics.TraceLevel.Info);
            }

            // AllPaintingInWmPaint together with UserPaint makes the control paint everything
            // itself in WM_PAINT, skipping the separate erase-background pass.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);

			// Redraw the whole control whenever it is resized.
			this.SetStyle(ControlStyles.ResizeRedraw, true);

			// Double buffering is turned off explicitly.
			this.SetStyle( ControlStyles.DoubleBuffer, false );

			// StandardClick and StandardDoubleClick are needed for OnDoubleClick to be raised;
			// that sets doubleClickReceived.
			this.SetStyle(ControlStyles.StandardClick, true);
			this.SetStyle(ControlStyles.StandardDoubleClick, true);

            //initialize AllDayEventsManager
            allDayEventManager = new AllDayEventManager(this);
        }
        #endregion //Constructors and Destructors
    
        #region Properties

        #region Public

        #region Visual

        /// <summary>
        /// Returns or sets the UltraWinSchedule About.
        /// </summary>
        [DesignOnly(true), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		[Editor(typeof(AboutDialogEditor), typeof(System.Drawing.Design.UITypeEditor)), ParenthesizePropertyName(true)]
		[LocalizedCategory("LC_Design"), LocalizedDescription("LD_UltraDayView_P_About")]
        public Object About
        {
            get
            {
                // Always returns null; the property exists only to open the About dialog editor at
                // design time.
                return null;
            }
        }

		#region TimeSlotDescriptorAreaDividerLineColor

		/// <summary>
		/// The color of the divider line that separates the scroll bar from the time
		/// slot descriptor area.
		/// </summary>
		public Color TimeSlotDescriptorAreaDividerLineColor
		{
			get
			{
				return this.timeSlotDescAreaDivLineColor;
			}
			set
			{
				this.timeSlotDescAreaDivLineColor = value;
			}
		}

		#endregion TimeSlotDescriptorAreaDividerLineColor

		#endregion //Visual

		#endregion //Public

		#region Internal

		#region Visual
		#region ScrollRect

		/// <summary>
		/// The ui element enclosing the part of e control used as the scrolling bar.
		/// </summary>
		public System.Drawing.Rectangle ScrollRect
		{
			get
			{
				return this.scrollRect; 
			}
			set
			{
				this.scrollRect = value;
			}
		}
		#endregion // ScrollRect

		#region HeaderRect
		/// <summary>
		/// The ui element enclosing the part of e control used as header containing names of days.
		/// </summary>
		public System.Drawing.Rectangle HeaderRect
		{
			get
			{
				return this.headerRect; 
			}
			set
			{
				this.headerRect = value;
			}
		}
		#endregion // HeaderRect

		#region TimeSlotsDescriptorRect
		/// <summary>
		/// The ui element enclosing the part of e control used as the time slot descriptor area.
		/// </summary>
		public System.Drawing.Rectangle TimeSlotDescriptorRect
		{
			get
			{
				return this.timeSlotDescriptorRect; 
			}
			set
			{
				this.timeSlotDescriptorRect = value;
			}
		}
		#endregion // TimeSlotsDescriptorRect

		#endregion //Visual

		#endregion //Internal

		#region License

		UltraLicense IUltraLicensedComponent.License
		{
			get
			{
				return this.license;
			}
		}

		#endregion // License
    
        #endregion //Properties

        #region Events

        #region Public

        #region Behavior

        /// <summary>
        /// Occurs before a Appointment has been edited.
        /// </summary>
        [LocalizedDescription("LD_UltraDayView_E_BeforeAppointmentEdited")]
		public event BeforeAppointmentEditedEventHandler BeforeAppointmentEdited;

        /// <summary>
        /// Occurs after a Appointment has been edited.
        /// </summary>
        [LocalizedDescription("LD_UltraDayView_E_AfterAppointmentEdited")]
		public event AfterAppointmentEditedEventHandler AfterAppointmentEdited;

        /// <summary>
        /// Occurs before appointments are moved.
        /// </summary>
        [LocalizedDescription("LD_UltraDayView_E_BeforeAppointmentsMoved")]
		public event BeforeAppointmentsMovedEventHandler BeforeAppointmentsMoved;

        /// <summary>
        /// Occurs after appointments are moved.
        /// </summary>
        [LocalizedDescription("LD_UltraDayView_E_AfterAppointmentsMoved")]
		public event AfterAppointmentsMovedEventHandler AfterAppointmentsMoved;

        /// <summary>
        /// Occurs before an appointment has been resized.
        /// </summary>
        [LocalizedDescription("LD_UltraDayView_E_BeforeAppointmentResized")]
		public event BeforeAppointmentResizedEventHandler BeforeAppointmentResized;

        /// <summary>
        /// Occurs after an appointment has been resized.
        /// </summary>
        [LocalizedDescription("LD_UltraDayView_E_AfterAppointmentResized")]
		public event AfterAppointmentResizedEventHandler AfterAppointmentResized;

        /// <summary>
        /// Occurs before time slot selction is changed.
        /// </summary>
        [LocalizedDescription("LD_UltraDayView_E_BeforeTimeSlotSelectionChanged")]
		public event BeforeTimeSlotSelectionChangedEventHandler BeforeTimeSlotSelectionChanged;

        /// <summary>
        /// Occurs after time slot selection is changed.
        /// </summary>
        [LocalizedDescription("LD_UltraDayView_E_AfterTimeSlotSelectionChanged")]
		public event AfterTimeSlotSelectionChangedEventHandler AfterTimeSlotSelectionChanged;

		/// <summary>
		/// Occurs before a tooltip is displayed
		/// </summary>
		[LocalizedDescription("LD_UltraDayView_E_BeforeAppointmentToolTipDisplayed")]
		public event BeforeAppointmentToolTipDisplayedEventHandler BeforeAppointmentToolTipDisplayed;
        
        /// <summary>
        /// Occurs before appointments are about to be deleted.
        /// </summary>
        [LocalizedDescription("LD_UltraDayView_E_BeforeAppointmentsDeleted")]
		public event BeforeAppointmentsDeletedEventHandler BeforeAppointmentsDeleted;

        /// <summary>
        /// Occurs after appointments are deleted.
        /// </summary>
        [LocalizedDescription("LD_UltraDayView_E_AfterAppointmentsDeleted")]
		public event AfterAppointmentsDeletedEventHandler AfterAppointmentsDeleted;

        /// <summary>
        /// Occurs when DayView is about to scroll.
        /// </summary>
        [LocalizedDescription("LD_UltraDayView_E_BeforeScroll")]
		public event BeforeDayViewScrollEventHandler BeforeScroll;

        /// <summary>
        /// Occurs after DayView is scrolled.
        /// </summary>
        [LocalizedDescription("LD_UltraDayView_E_AfterScroll")]
		public event AfterDayViewScrollEventHandler AfterScroll;

        #endregion

        #endregion

        #region Protected

        #region OnBeforeAppointmentEdited

        /// <summary>
        /// Called when 'BeforeAppointmentEdited' event has to be fired.
        /// </summary>
        protected virtual void OnBeforeAppointmentEdited( CancelableAppointmentEventArgs e )
        {
            if (e == null)
                throw new ArgumentNullException(Shared.SR.GetString("LE_ArgumentNullException_59"), Shared.SR.GetString("LE_V2_Exception_138"));

            this.BeforeAppointmentEdited(this, e);
        }

        #endregion // OnBeforeAppointmentEdited

        #region OnAfterAppointmentEdited

        /// <summary>
        /// Called when 'AfterAppointmentEdited' event has to be fired.
        /// </summary>
        protected virtual void OnAfterAppointmentEdited( AppointmentEventArgs e )
        {
            if (e == null)
                throw new ArgumentNullException(Shared.SR.GetString("LE_ArgumentNullException_59"), Shared.SR.GetString("LE_ArgumentNullException_61"));

            this.AfterAppointmentEdited(this, e);
        }

        #endregion // OnAfterAppointmentEdited

        #region OnBeforeAppointmentsMoved

        /// <summary>
        /// Called when 'BeforeAppointmentsMoved' event has to be fired.
        /// </summary>
        protected virtual void OnBeforeAppointmentsMoved( CancelableAppointmentsEventArgs e )
        {
            if (e == null)
                throw new ArgumentNullException(Shared.SR.GetString("LE_ArgumentNullException_59"), Shared.SR.GetString("LE_ArgumentNullException_62"));

            this.BeforeAppointmentsMoved( this, e );
        }

        #endregion // OnBeforeAppointmentsMoved

        #region OnAfterAppointmentsMoved

        /// <summary>
        /// Called when 'AfterAppointmentsMoved' event has to be fired.
        /// </summary>
        protected virtual void OnAfterAppointmentsMoved( AfterAppointmentsMovedEventArgs e )
        {
            if (e == null)
                throw new ArgumentNullException(Shared.SR.GetString("LE_ArgumentNullException_59"), Shared.SR.GetString("LE_ArgumentNullException_63"));

            this.AfterAppointmentsMoved( this, e );
        }

        #endregion // OnAfterApointmentsMoved

        #region OnBeforeAppointmentResized

        /// <summary>
        /// Called when 'BeforeAppointmentResized' event has to be fired.
        /// </summary>
        protected virtual void OnBeforeAppointmentResized( BeforeAppointmentResizedEventArgs e )
        {
            if (e == null)
                throw new ArgumentNullException(Shared.SR.GetString("LE_ArgumentNullException_59"), Shared.SR.GetString("LE_ArgumentNullException_64"));
			
			this.BeforeAppointmentResized( this, e );
		}

        #endregion // OnBeforeAppointmentResized

        #region OnAfterAppointmentResized

        /// <summary>
        /// Called when 'AfterAppointmentResized' event has to be fired.
        /// </summary>
        protected virtual void OnAfterAppointmentResized( AppointmentEventArgs e )
        {
            if (e == null)
                throw new ArgumentNullException(Shared.SR.GetString("LE_ArgumentNullException_59"), Shared.SR.GetString("LE_ArgumentNullException_65"));

            this.AfterAppointmentResized( this, e );
        }

        #endregion // OnAfterAppointmentResized

        #region OnBeforeTimeSlotSelectionChanged

        /// <summary>
        /// Called when 'BeforeTimeSlotSelectionChanged' event has to be fired.
        /// </summary>
        protected virtual void OnBeforeTimeSlotSelectionChanged( BeforeTimeSlotSelectionChangedEventArgs e )
        {
            if (e == null)
                throw new ArgumentNullException(Shared.SR.GetString("LE_ArgumentNullException_59"), Shared.SR.GetString("LE_ArgumentNullException_66"));

            this.BeforeTimeSlotSelectionChanged( this, e );
        }

        #endregion // OnBeforeTimeSlotSelectionChanged

        #region OnAfterTimeSlotSelectionChanged

        /// <summary>
        /// Called when 'AfterTimeSlotSelectionChanged' event has to be fired.
        /// </summary>
        protected virtual void OnAfterTimeSlotSelectionChanged( EventArgs e )
        {
            if (e == null)
                throw new ArgumentNullException(Shared.SR.GetString("LE_ArgumentNullException_59"), Shared.SR.GetString("LE_ArgumentNullException_67"));

            this.AfterTimeSlotSelectionChanged( this, e );
        }

        #endregion // OnAfterTimeSlotSelectionChanged

		#region OnBeforeAppointmentToolTipDisplayed

		/// <summary>
		/// Called when 'BeforeAppointmentToolTipDisplayed' event has to be fired.
		/// </summary>
		protected virtual void OnBeforeAppointmentToolTipDisplayed( BeforeAppointmentToolTipDisplayedEventArgs e )
		{
			if ( e == null )
				throw new ArgumentNullException( Shared.SR.GetString( "LE_ArgumentNullException_59" ), Shared.SR.GetString( "LE_ArgumentNullException_68" ) );

			this.BeforeAppointmentToolTipDisplayed( this, e );
		}

		#endregion // OnBeforeAppointmentToolTipDisplayed

        #region OnBeforeAppointmentsDeleted

        /// <summary>
        /// Called when 'BeforeAppointmentsDeleted' event has to be fired.
        /// </summary>
        protected virtual void OnBeforeAppointmentsDeleted( BeforeAppointmentsDeletedEventArgs e )
        {
            if (e == null)
                throw new ArgumentNullException(Shared.SR.GetString("LE_ArgumentNullException_59"), Shared.SR.GetString("LE_ArgumentNullException_69"));

            this.BeforeAppointmentsDeleted( this, e );
        }

        #endregion // OnBeforeAppointmentsDeleted

        #region OnAfterAppointmentsDeleted

        /// <summary>
        /// Called when 'AfterAppointmentsDeleted' event has to be fired.
        /// </summary>
        protected virtual void OnAfterAppointmentsDeleted( EventArgs e )
        {
            if (e == null)
                throw new ArgumentNullException(Shared.SR.GetString("LE_ArgumentNullException_59"), Shared.SR.GetString("LE_ArgumentNullException_70"));

            this.AfterAppointmentsDeleted( this, e );
        }

        #endregion // OnAfterAppointmentsDeleted

        #region OnBeforeScroll

        /// <summary>
        /// Called when 'BeforeScroll' event has to be fired.
        /// </summary>
        protected virtual void OnBeforeScroll( BeforeDayViewScrollEventArgs e )
        {
            if (e == null)
                throw new ArgumentNullException(Shared.SR.GetString("LE_ArgumentNullException_59"), Shared.SR.GetString("LE_ArgumentNullException_71"));

            this.BeforeScroll( this, e );
        }

        #endregion // OnBeforeScroll

        #region OnAfterScroll

        /// <summary>
        /// Called when 'AfterScroll' event has to be fired.
        /// </summary>
        protected virtual void OnAfterScroll( AfterDayViewScrollEventArgs e )
        {
            if (e == null)
                throw new ArgumentNullException(Shared.SR.GetString("LE_ArgumentNullException_59"), Shared.SR.GetString("LE_ArgumentNullException_72"));

            this.AfterScroll( this, e );
        }

        #endregion // OnAfterScroll

        #endregion //OnEvents

        #region Private

        #region FireEvent

        /// <summary>
        /// Raises one of the control's events by id. Events the event manager reports as not
        /// fireable, and ids outside the enum, are dropped silently. The in-progress count is
        /// incremented before the handler runs and decremented in the finally block, so it stays
        /// balanced even when a handler throws.
        /// </summary>
        internal void FireEvent( DayViewEventIds id, EventArgs e )
		{
			if ( this.EventManager.CanFireEvent( id ) == false )
				return;

			if ( Enum.IsDefined( typeof( DayViewEventIds ), id ) == false )
				return;

			this.EventManager.IncrementInProgress( id );

			try
			{
				// Every case checks the handler for null first, because the On... methods invoke
				// the delegate directly and would throw NullReferenceException with no subscriber.
				// The 'as' casts yield null for a wrong argument type, which the On... methods
				// then reject with ArgumentNullException.
				switch ( id )
				{
					case DayViewEventIds.BeforeAppointmentEdited:
						if ( null != this.BeforeAppointmentEdited )
							this.OnBeforeAppointmentEdited( e as CancelableAppointmentEventArgs );

						break;
					case DayViewEventIds.AfterAppointmentEdited:
						if ( null != this.AfterAppointmentEdited )
							this.OnAfterAppointmentEdited( e as AppointmentEventArgs );

						break;
					case DayViewEventIds.BeforeAppointmentsMoved:
						if ( null != this.BeforeAppointmentsMoved )
							this.OnBeforeAppointmentsMoved( e as CancelableAppointmentsEventArgs );

						break;
					case DayViewEventIds.AfterAppointmentsMoved:
						if ( null != this.AfterAppointmentsMoved )
							this.OnAfterAppointmentsMoved( e as AfterAppointmentsMovedEventArgs );

						break;
					case DayViewEventIds.BeforeAppointmentResized:
						if ( null != this.BeforeAppointmentResized )
							this.OnBeforeAppointmentResized( e as BeforeAppointmentResizedEventArgs );

						break;
					case DayViewEventIds.AfterAppointmentResized:
						if ( null != this.AfterAppointmentResized )
							this.OnAfterAppointmentResized( e as AppointmentEventArgs );

						break;
					case DayViewEventIds.BeforeTimeSlotSelectionChanged:
						if ( null != this.BeforeTimeSlotSelectionChanged )
							this.OnBeforeTimeSlotSelectionChanged( e as BeforeTimeSlotSelectionChangedEventArgs );

						break;
					case DayViewEventIds.AfterTimeSlotSelectionChanged:
						if ( null != this.AfterTimeSlotSelectionChanged )
							this.OnAfterTimeSlotSelectionChanged( e );

						break;
					case DayViewEventIds.BeforeAppointmentToolTipDisplayed:
						if ( null != this.BeforeAppointmentToolTipDisplayed )
							this.OnBeforeAppointmentToolTipDisplayed( e as BeforeAppointmentToolTipDisplayedEventArgs );

						break;
					case DayViewEventIds.BeforeAppointmentsDeleted:
						if ( null != this.BeforeAppointmentsDeleted )
							this.OnBeforeAppointmentsDeleted( e as BeforeAppointmentsDeletedEventArgs );

						break;
					case DayViewEventIds.AfterAppointmentsDeleted:
						if ( null != this.AfterAppointmentsDeleted )
							this.OnAfterAppointmentsDeleted( e );

						break;
					case DayViewEventIds.BeforeScroll:
						if ( null != this.BeforeScroll )
							this.OnBeforeScroll( e as BeforeDayViewScrollEventArgs );

						break;
					case DayViewEventIds.AfterScroll:
						if ( null != this.AfterScroll )
							this.OnAfterScroll( e as AfterDayViewScrollEventArgs );

						break;
					default:
						Debug.Assert( false, Shared.SR.GetString( "LE_Exception_31", id ) );
						break;
				}
			}
			finally
			{
				this.EventManager.DecrementInProgress( id );
			}
		}
        #endregion // FireEvent
        #endregion //Private

        #endregion //Events

        #region Override / NewMethods

		#region NewMethods

		#region Dispose

		/// <summary>
		/// Clears all custom resources associated with this instance.
		/// </summary>
		/// <param name="disposing">True if all managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Only the managed resources are released here, and only when disposing; every field
			// is nulled afterward so a second Dispose call skips it.
			if ( disposing )
			{
				if ( this.license != null )
				{
					// call dispose on the license so we get the 'LicensesManager.LicensedObjectDisposed' event
					this.license.Dispose();
					this.license = null;
				}

				if ( this.scrollBar != null )
				{
					// The scroll handlers are detached before the scroll bar is disposed so that
					// no event can reach this control during or after disposal.
					this.scrollBar.Scroll            -= this.ScrollHandler;
					this.scrollBar.ValueChanged      -= this.ScrollValueChangedHandler;
					
					this.scrollBar.Dispose( );
					this.scrollBar = null;
				}

				if ( null != this.reminderImage )
				{
					this.reminderImage.Dispose( );
					this.reminderImage = null;
				}

				if ( null != this.dragCursor )
				{
					this.dragCursor.Dispose( );
					this.dragCursor = null;
				}

				if ( null != this.dragPlusCursor )
				{
					this.dragPlusCursor.Dispose( );
					this.dragPlusCursor = null;
				}

				if ( null != this.toolTip )
				{
					this.toolTip.Dispose( );
					this.toolTip = null;
				}

				if ( null != this.inPlaceApptEditManager )
				{
					this.inPlaceApptEditManager.OnDispose( );
					this.inPlaceApptEditManager = null;
				}

				#region Unsubscribing events from AppearanceHolders

				// Each appearance holder is unhooked from SubObjectPropChanged before Reset, so
				// the reset does not call back into OnSubObjectPropChanged on a control that is
				// being disposed.
				if( null != this.appearanceHolder )
				{
					// Removing a newly created delegate works because delegate equality compares
					// the target and the method, not the instance.
					this.appearanceHolder.SubObjectPropChanged -= new PropChangeEventHandler( this.SubObjectPropChangeHandler);
					this.appearanceHolder.Reset();
					this.appearanceHolder = null;
				}

				if( null != this.allDayEventAreaAppearanceHolder )
				{
					this.allDayEventAreaAppearanceHolder.SubObjectPropChanged -= new PropChangeEventHandler( this.SubObjectPropChangeHandler);
					this.allDayEventAreaAppearanceHolder.Reset();
					this.allDayEventAreaAppearanceHolder = null;
				}

				if( null != this.editAppearanceHolder )
				{
					this.editAppearanceHolder.SubObjectPropChanged -= new PropChangeEventHandler( this.SubObjectPropChangeHandler);
					this.editAppearanceHolder.Reset();
					this.editAppearanceHolder = null;
				}

				if( null != this.nonWorkingHourTimeSlotAppearanceHolder )
				{
					this.nonWorkingHourTimeSlotAppearanceHolder.SubObjectPropChanged -= new PropChangeEventHandler( this.SubObjectPropChangeHandler);
					this.nonWorkingHourTimeSlotAppearanceHolder.Reset();
					this.nonWorkingHourTimeSlotAppearanceHolder = null;
				}

				if( null != this.selectedTimeSlotAppearanceHolder )
				{
					this.selectedTimeSlotAppearanceHolder.SubObjectPropChanged -= new PropChangeEventHandler( this.SubObjectPropChangeHandler);
					this.selectedTimeSlotAppearanceHolder.Reset();
					this.selectedTimeSlotAppearanceHolder = null;
				}

				if( null != this.selectedVisibleDayAppearanceHolder )
				{
					this.selectedVisibleDayAppearanceHolder.SubObjectPropChanged -= new PropChangeEventHandler( this.SubObjectPropChangeHandler);
					this.selectedVisibleDayAppearanceHolder.Reset();
					this.selectedVisibleDayAppearanceHolder = null;
				}

				if( null != this.workingHourTimeSlotAppearanceHolder )
				{
					this.workingHourTimeSlotAppearanceHolder.SubObjectPropChanged -= new PropChangeEventHandler( this.SubObjectPropChangeHandler);
					this.workingHourTimeSlotAppearanceHolder.Reset();
					this.workingHourTimeSlotAppearanceHolder = null;
				}

				if( null != this.timeSlotDescriptorAppearanceHolder )
				{
					this.timeSlotDescriptorAppearanceHolder.SubObjectPropChanged -= new PropChangeEventHandler( this.SubObjectPropChangeHandler);
					this.timeSlotDescriptorAppearanceHolder.Reset();
					this.timeSlotDescriptorAppearanceHolder = null;
				}
				#endregion // Unsubscribing events from AppearanceHolders
			}

			base.Dispose( disposing );
		}

		#endregion // Dispose

		#region ISupportInitialize_BeginInit

		/// <summary>
		/// Called by ISupportInitialize.BeginInit. This default implementcation is provide so that it can 
		/// be overridden by all the certain events that need to be handled explicitely.
		/// Once overridden, the call to base should be made! (so the default event will still fire)
		/// </summary>
		protected virtual void OnBeginInit()
		{
		}

		#endregion // ISupportInitialize_BeginInit

		#region ISupportInitialize_EndInit

		/// <summary>
		/// Called by ISupportInitialize.EndInit. This default implementation is provide so that it can 
		/// be overridden by all the certain events that need to be handled explicitely.
		/// Once overridden, the call to base should be made! (so the default event will still fire)
		/// </summary>
		protected virtual void OnEndInit()
		{
		}

		#endregion // ISupportInitialize_EndInit

		#endregion // NewMethods

	#region ControlUIElement

	/// <summary>
	/// Returns the main UIElement of the control, creating it on first use.
	/// </summary>
	protected override ControlUIElementBase ControlUIElement
	{
		// The main UI element is created lazily on first access and kept for the control's
		// lifetime.
		get
		{
			if ( this.mainElement == null )
				this.mainElement = new UltraDayViewUIElement( this );

			return this.mainElement;
		}
	}

	#endregion // ControlUIElement

	#region DefaultSize

	/// <summary>
	/// Returns the default size of the control.
	/// </summary>
	protected override Size DefaultSize
	{
		get
		{
			return new Size( 224, 168 );
		}
	}

	#endregion // DefaultSize

	#region IsInputKey

	/// <summary>
	/// Determines whether the specified key is handled by the control.
	/// </summary>
	/// <param name="keyData">The key to check.</param>
	/// <returns>True if the key is mapped to an action in the current state.</returns>
	protected override bool IsInputKey( Keys keyData )
	{
		// Keys are claimed only while focus is in the control. A key counts as an input key when
		// the key action mappings map it for the current state, so arrow and similar keys reach
		// OnKeyDown rather than being used for dialog navigation.
		if ( !this.ContainsFocus )
			return false;

		if ( this.KeyActionMappings.IsKeyMapped( keyData, (long)this.CurrentState ) )
			return true;

		return base.IsInputKey( keyData );
	}

	#endregion // IsInputKey

	#region OnPaint

	/// <summary>
	/// Called when Ultra Day View is about to draw its UI.
	/// </summary>
	/// <param name="pe"><see cref="System.Windows.Forms.PaintEventArgs"/> that contains details about the event.</param>
	protected override void OnPaint( System.Windows.Forms.PaintEventArgs pe )
    {
		// Clear the current time rectangle list
		this._currentTimeRectangles.Clear();

        base.OnPaint(pe);
                     
		// The current-time markers are drawn after base.OnPaint so they lie on top of the time
		// slots and appointments already painted.
		if(this._currentTimeRectangles.Count > 0)
		{
			Brush b = new SolidBrush(this.CurrentTimeColor);

			foreach (Rectangle r in this._currentTimeRectangles)
			{
				pe.Graphics.FillRectangle(b, r);

				// Draw the arrow at the start point of the line
				Point p1 = new Point(r.X, r.Y - 6);
				Point p2 = new Point(r.X, r.Y + 6);
				Point p3 = new Point(r.X + 6, r.Y);

				pe.Graphics.FillPolygon(b, new Point[]{p1, p2, p3});

				// Draw the arrow at the end point of the line
				Point p4 = new Point(r.Right, r.Y - 6);
				Point p5 = new Point(r.Right, r.Y + 6);
				Point p6 = new Point(r.Right - 6, r.Y);

				pe.Graphics.FillPolygon(b, new Point[]{p4, p5, p6});
				
			}

			// The brush is only created and disposed inside this branch, so no GDI object is
			// allocated on paints with no current-time line.
			b.Dispose();

			// The list is cleared again after drawing so the rectangles reported for one paint
			// pass never carry over to the next.
			this._currentTimeRectangles.Clear();
		}
    }

	// The time slot highlight is a list
	private List<Rectangle> _currentTimeRectangles = new List<Rectangle>();

	internal Rectangle CurrentTimeRectangle 
	{
		get
		{
			return _currentTimeRectangle;
		}
		// The setter does not store the value in _currentTimeRectangle; it only appends to the
		// list, so the getter never returns what was last set. Empty rectangles are ignored, so
		// assigning Rectangle.Empty adds nothing.
		set
		{
			// Only add the rectangle if it is set to a value.
			if (value.IsEmpty == false)
				this._currentTimeRectangles.Add(value);
		}
	}
    #endregion //OnPaint

    #region OnPaintBackground

    /// <summary>
    /// Called when the background is about to be filled
    /// </summary>
    /// <param name="pevent">A PaintEventArgs that contains the event data.</param>
    protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent)
    {
        base.OnPaintBackground(pevent);
    }
    #endregion // OnPaintBackground

    #region OnResize

    /// <summary>
    /// Called when the control is resized
    /// </summary>
    /// <param name="eventArgs">An EventArgs that contains the event data.</param>
    protected override void OnResize(EventArgs eventArgs) 
    { 
        base.OnResize(eventArgs);

		// A resize changes how many slots fit, so the scroll bar metrics and the descriptor area
		// height must be recalculated.
		ResetScrollbarMetrics( );

		this.TimeSlotDescriptorAreaMetrics.HeightDirty = true;
    }
	#endregion // OnResize

	#region OnKeyDown

	/// <summary>
	/// Called when a key is pressed.
	/// </summary>
	/// <param name="e">Event arguments. A KeyEventArgs that contains the event data.</param>
	protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
	{
		base.OnKeyDown( e );

		// If a key handler set e.Handled, the drag copy/move switching is skipped.
		if ( e.Handled ) 
			return;

        // The Ctrl key switches an appointment drag between move and copy.
        if ( null != this.appointmentDragData && e.Control )
        {
			if ( this.debugging ) Debug.WriteLine( "ProcessControlKey on KeyDown" );
			this.ProcessAppointmentDragControlKey( true );
			((UIElement)this.ControlUIElement).DirtyChildElements( true );
			this.Update( );
			System.Windows.Forms.Cursor.Current = this.DragPlusCursor;
			e.Handled = true;
		}
	}
	#endregion // OnKeyDown
	
	#region OnKeyUp

	/// <summary>
	/// Called when a key is up.
	/// </summary>
    /// <param name="e">Event args. A KeyEventArgs that contains the event data.</param>
	protected override void OnKeyUp(KeyEventArgs e)
	{
		base.OnKeyUp(e);

		if (e.Handled) return;

		// Releasing Ctrl during a drag goes back to the move cursor. Only the Ctrl key itself
		// triggers this; releasing another key while Ctrl is still held does not.
		if ( null != this.appointmentDragData
		&& e.KeyCode == Keys.ControlKey
		)
		{
			this.ProcessAppointmentDragControlKey( false );
			((UIElement)this.ControlUIElement).DirtyChildElements( true );
			this.Update( );

			System.Windows.Forms.Cursor.Current = this.DragCursor;
		}
	} 
	#endregion // OnKeyUp

  
    #region OnDoubleClick
    /// <summary>
    /// Called when a Double click event is raised.
    /// </summary>
    /// <param name="e">Event args.</param>
	protected override void OnDoubleClick(EventArgs e) 
	{
		base.OnDoubleClick( e );

		this.doubleClickReceived = true;
	}
	#endregion // OnDoubleClick

	#region OnMouseDown

	/// <summary>
	/// Called when mouse is down.
	/// </summary>
	/// <param name="e">Event associated with mouse down.</param>
	protected override void OnMouseDown(MouseEventArgs e)
	{
		// A new mouse down resets the double click flag.
		this.doubleClickReceived = false;

		base.OnMouseDown( e );
	}

	#endregion // OnMouseDown

	#region OnMouseWheel

    /// <summary>
    /// Protected virtual method that provides the mouse wheel UI interaction.
    /// </summary>
    /// <param name="e">Mouse eventargs.</param>
	protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)
	{
		base.OnMouseWheel(e);

		// Each wheel notch reports a delta of 120, so one notch scrolls by the system's wheel
		// scroll line count; the sign is flipped because a positive delta means the wheel was
		// rolled away from the user, which scrolls toward earlier slots. Integer division drops
		// any partial-notch delta below 120, so high-resolution wheels that send smaller deltas do
		// not scroll at all.
		this.ScrollBy( (e.Delta /120) * SystemInformation.MouseWheelScrollLines * -1 );  
	}
	#endregion // OnMouseWheel

	#region OnSubObjectPropChanged

    /// <summary>
    /// Called when ubObjectPropChanged gets called.
    /// </summary>
    /// <param name="propChangeInfo">It describes changes to properties of the sub objects.</param>
	protected override void OnSubObjectPropChanged(Infragistics.Shared.PropChangeInfo propChangeInfo)
	{
		// Property changes that arrive before the handle is created are ignored; these metrics are
		// all computed lazily on the first layout anyway.
		if (!this.Created)
			return;
		
		// A font name or size change on the main appearance invalidates every metric that is
		// measured from text: slot height, all-day area, header height and descriptor width.
		if (this.HasAppearance && propChangeInfo.Source == this.appearanceHolder.RootAppearance)
		{
			if (propChangeInfo.FindPropId(FontDataPropIds.Name) != null || 
				propChangeInfo.FindPropId(FontDataPropIds.SizeInPoints)	!= null)
			{
				this.timeSlotHeightDirty = true;
				this.AllDayEventManager.Dirty = true;

				this.dayHeaderHeightDirty = true;

				this.TimeSlotDescriptorAreaMetrics.WidthDirty = true;
			}
			
			((UIElement)this.ControlUIElement).Invalidate( true );
		}

		// The descriptor font drives both the descriptor width and the slot height, so both are
		// marked dirty.
		if (this.HasTimeSlotDescriptorAppearance && propChangeInfo.Source == this.timeSlotDescriptorAppearanceHolder.RootAppearance)
		{
			// the height depends on the font too.
			//
			if (propChangeInfo.FindPropId(FontDataPropIds.Name) != null || 
				propChangeInfo.FindPropId(FontDataPropIds.SizeInPoints)	!= null)
			{
				this.TimeSlotDescriptorAreaMetrics.WidthDirty = true;
				this.timeSlotHeightDirty = true;
			}

			((UIElement)this.ControlUIElement).DirtyChildElements( );
		}

		if (this.HasAllDayEventAreaAppearance && propChangeInfo.Source == this.allDayEventAreaAppearanceHolder.RootAppearance)
		{
			if (propChangeInfo.FindPropId(FontDataPropIds.Name) != null || 
				propChangeInfo.FindPropId(FontDataPropIds.SizeInPoints)	!= null)
			{
				this.AllDayEventManager.Dirty = true;

				((UIElement)this.ControlUIElement).DirtyChildElements( );
			}
		}

		// At design time, changes to the visible days are not passed on so that
		// the control does not continually dirty itself.
		//
		bool notifyPropChange = true;
		// In design mode, VisibleDays notifications are suppressed, both for the base call and for
		// the NotifyPropChange further down.
		if ( null != propChangeInfo && base.DesignMode )
		{
			notifyPropChange = !( propChangeInfo.PropId is PropertyIds && (PropertyIds)propChangeInfo.PropId == PropertyIds.VisibleDays );
		}

		if (notifyPropChange)
			base.OnSubObjectPropChanged(propChangeInfo);


		// This chain is tested in order, and only the first matching source raises a notification.
		// The working-hour appearance is the only branch that also invalidates the control here.
		if (HasAllDayEventAreaAppearance && propChangeInfo.Source == this.allDayEventAreaAppearanceHolder.RootAppearance)
		{
			if (notifyPropChange)
				this.NotifyPropChange( PropertyIds.AllDayEventAreaAppearance, propChangeInfo );
			
		}
		else if (HasAppearance && propChangeInfo.Source == this.appearanceHolder.RootAppearance)
		{
			if (notifyPropChange)
				this.NotifyPropChange( PropertyIds.Appearance, propChangeInfo );
		}
		else if (HasEditAppearance && propChangeInfo.Source == this.editAppearanceHolder.RootAppearance)
		{
			if (notifyPropChange)
				this.NotifyPropChange( PropertyIds.EditAppearance, propChangeInfo );
		}
		else if (HasNonWorkingHourTimeSlotAppearance && propChangeInfo.Source == this.nonWorkingHourTimeSlotAppearanceHolder.RootAppearance)
		{
			if (notifyPropChange)
				this.NotifyPropChange( PropertyIds.NonWorkingHourTimeSlotAppearance, propChangeInfo );
		}
		else if (HasSelectedVisibleDayAppearance && propChangeInfo.Source == this.selectedVisibleDayAppearanceHolder.RootAppearance)
		{
			if (notifyPropChange)
				this.NotifyPropChange( PropertyIds.SelectedVisibleDayAppearance, propChangeInfo );
		}
		else if ( HasSelectedTimeSlotAppearance && propChangeInfo.Source == this.selectedTimeSlotAppearanceHolder.RootAppearance )
		{
			if (notifyPropChange)
				this.NotifyPropChange( PropertyIds.SelectedTimeSlotAppearance, propChangeInfo );
		}
		else if ( propChangeInfo.Source == this.TimeSlots )
		{
			if (notifyPropChange)
				this.NotifyPropChange( PropertyIds.TimeSlots, propChangeInfo );
		}
		else if ( propChangeInfo.Source == this.VisibleDays )
		{
			if (notifyPropChange)
				this.NotifyPropChange( PropertyIds.VisibleDays, propChangeInfo );
		}
		else if (HasWorkingHourTimeSlotAppearance && propChangeInfo.Source == this.workingHourTimeSlotAppearanceHolder.RootAppearance)
		{
			((UIElement)this.ControlUIElement).Invalidate();

			if (notifyPropChange)
				this.NotifyPropChange( PropertyIds.WorkingHourTimeSlotAppearance, propChangeInfo );
		}
	}
	#endregion // OnSubObjectPropChanged

        #endregion // Override/New
    }
    #endregion //UltraDayView
    
}
