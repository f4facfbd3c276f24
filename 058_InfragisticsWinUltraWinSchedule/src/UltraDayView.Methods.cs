using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.UltraWinSchedule.DayView;
using System.ComponentModel.Design.Serialization;
using Act.Shared.Diagnostics;

namespace Infragistics.Win.UltraWinSchedule
{
    /// <summary>
    /// Displays the details of a day divided into time slots.
    /// </summary>
    /// <remarks>
    /// <p class="note"><b>Note:</b> Some of the properties in this class are <i>not</i> browsable at design time and can only be accessed via code.</p>
    /// </remarks>
    public partial class UltraDayView : UltraScheduleControlBase
         , Infragistics.Shared.IUltraLicensedComponent
    , ISelectionManager
    , IInPlaceTextBoxOwner
    , ISupportInitialize, ISilentTextBoxOwner
    {
        #region Public Properties 

        #region UIElement

        /// <summary>
		/// Returns the UIElement associated will this control. The item specific UIElements that this control
        /// contains can be found by traveling the UIElement heierarchy.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Infragistics.Win.UltraWinSchedule.DayView.UltraDayViewUIElement UIElement
		{

            get
            {
				// Instead of returning the usual ui element associated with the control, return
				// the hosting element.
				//
				return this.mainElement;
			}
			
		}

        #endregion //UIElement

        #region VisibleDays

        /// <summary>
		/// Returns the collection of VisibleDay objects that this UltraDayView control will display.
		/// </summary>
		[LocalizedCategory("LC_Misc")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public VisibleDaysCollection VisibleDays
		{
			get
			{
				// Lazy creation of VisibleDays collection.
				if (this.visibleDays == null)
				{
					// The collection is stored in the field before Add is called, so that Add's
					// re-entry through this getter finds it and does not recurse. The new
					// collection always starts with the active day.
					this.visibleDays = new VisibleDaysCollection( this );
					visibleDays.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					VisibleDays.Add(CalendarInfo.ActiveDay);
				}
				return this.visibleDays;
			}
		}

        #endregion //VisibleDays

		#region WorkingHourTimeSlotAppearance

		/// <summary>
		/// Returns or sets the appearance used for the time slots that fall within the working hours.
		/// </summary>
		[LocalizedDescription("LD_UltraDayView_P_WorkingHourTimeSlotAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase WorkingHourTimeSlotAppearance
		{
			get
			{
				if ( this.workingHourTimeSlotAppearanceHolder == null )
				{
					this.workingHourTimeSlotAppearanceHolder = new AppearanceHolder( );
					this.workingHourTimeSlotAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// The holder is pointed at the current Appearances collection on every get, so it
				// follows that collection if it is replaced.
				this.workingHourTimeSlotAppearanceHolder.Collection = this.Appearances;
				return this.workingHourTimeSlotAppearanceHolder.Appearance;
			}
			set
			{
				// A set is skipped only when the holder already holds this same appearance, which
				// avoids needless repaints and change notifications.
				if ( this.workingHourTimeSlotAppearanceHolder == null 
					|| !this.workingHourTimeSlotAppearanceHolder.HasAppearance
					|| value != this.workingHourTimeSlotAppearanceHolder.Appearance )
				{
					if ( this.workingHourTimeSlotAppearanceHolder == null )
					{
						this.workingHourTimeSlotAppearanceHolder = new AppearanceHolder( );
						this.workingHourTimeSlotAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.workingHourTimeSlotAppearanceHolder.Collection = this.Appearances;
					this.workingHourTimeSlotAppearanceHolder.Appearance = value;

					base.Invalidate( );
					base.NotifyPropChange( PropertyIds.WorkingHourTimeSlotAppearance );
				}
			}
		}

		/// <summary>
		/// Indicates whether an appearance has been set for the working hour time slots.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasWorkingHourTimeSlotAppearance
		{
			get
			{
				return this.workingHourTimeSlotAppearanceHolder != null 
					&& this.workingHourTimeSlotAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Returns true if the WorkingHourTimeSlotAppearance needs to be serialized.
		/// </summary>
		/// <returns>True if the appearance has been set and holds non-default values.</returns>
		protected bool ShouldSerializeWorkingHourTimeSlotAppearance( )
		{
			return this.HasWorkingHourTimeSlotAppearance 
				&& this.workingHourTimeSlotAppearanceHolder.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the WorkingHourTimeSlotAppearance.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetWorkingHourTimeSlotAppearance( )
		{
			if ( this.HasWorkingHourTimeSlotAppearance )
				this.workingHourTimeSlotAppearanceHolder.Reset( );
		}

		#endregion // WorkingHourTimeSlotAppearance

		#region UseAsTimeSelectionComboControl

		/// <summary>
		/// When set to true, the control only handles arrows key presses and the mouse wheel is scrolling. Widgets clickable from the UI are not available.
		/// </summary>
		public bool UseAsTimeSelectionComboControl 
		{
			get
			{
				return this.useAsTimeSelectionComboControl;
			}
			set
			{
				this.useAsTimeSelectionComboControl = value;
			}
		}

		#endregion // UseAsTimeSelectionComboControl

        #endregion //Public Properties 

		#region Public Methods 

		#region PerformAction

		/// <remarks>
        /// Performs the action identified by the action code specified by the actionCode parameter.
        /// </remarks>
        public virtual bool PerformAction(UltraDayViewAction actionCode)
        {
            // Pass in false for the shift and control parameters.
			//
			return this.PerformKeyAction( actionCode, false, false );
		}

        #endregion //PerformAction

		#region PerformKeyAction

        /// <summary>
        /// Performs the specified action or combination of actions,
        /// based on the specified HotKey.
        /// </summary>
		/// <param name="actionCode"></param>
        /// <param name="shift"></param>
        /// <param name="control"></param>
        /// <returns></returns>
        public virtual bool PerformKeyAction(UltraDayViewAction actionCode, 
												bool shift, 
												bool control)
        {
            // An action that is not allowed in the current state is refused before anything is
            // dispatched.
            if ( !this.KeyActionMappings.IsActionAllowed( actionCode, (long)this.CurrentState ) )
                return false;
            

            switch (actionCode) 
            {
                case UltraDayViewAction.SelectNextAppointment :
                    return this.PerformActionSelectNextAppt(shift, control);
                
                case UltraDayViewAction.NextTimeSlot :
                    return this.PerformActionNextTimeSlot(shift, control);
                
                case UltraDayViewAction.PreviousTimeSlot:
                    return this.PerformActionPreviousTimeSlot(shift, control);
                
                case UltraDayViewAction.SameTimeSlotNextDay :
                    return this.PerformActionSameTimeSlotNextDay(shift, control);
                
                case UltraDayViewAction.SameTimeSlotPreviousDay :
                    return this.PerformActionSameTimeSlotPreviousDay(shift, control);
                
                case UltraDayViewAction.FirstWorkingHourTimeSlot :
                    return this.PerformActionWorkingHourTimeSlot(true, shift, control);
                
                case UltraDayViewAction.LastWorkingHourTimeSlot :
                    return this.PerformActionWorkingHourTimeSlot(false, shift, control);
                
                case UltraDayViewAction.PageUp :
                    return this.PerformActionPageUp(shift, control);
                
                case UltraDayViewAction.PageDown :
                    return this.PerformActionPageDown(shift, control);
                
                case UltraDayViewAction.NextVisibleDay :
                    return this.PerformActionNextVisibleDay(shift, control);
                
                case UltraDayViewAction.PreviousVisibleDay :
                    return this.PerformActionPreviousVisibleDay(shift, control);
                
                case UltraDayViewAction.DeleteSelectedAppointments :
                    return this.PerformActionDeleteSelectedAppointments(shift, control);

				case UltraDayViewAction.EndCurrentEditSaveChanges:
					this.InPlaceApptEditManager.EndCurrentEdit( true );
					return true;

				case UltraDayViewAction.EndCurrentEditDiscardChanges:
					this.InPlaceApptEditManager.EndCurrentEdit( false );
					return true;

				case UltraDayViewAction.EnterEditMode:
				{
					// Editing starts on the first selected appointment, on the first visible day
					// that falls within its date span; if no visible day falls within that span,
					// nothing is edited.
					if ( 0 == this.CalendarInfo.SelectedAppointments.Count )
						return false;

					Appointment appt = this.CalendarInfo.SelectedAppointments[0];
					DateTime startDate = appt.StartDateTime.Date;
					DateTime endDate = appt.EndDateTime.Date;
					foreach ( VisibleDay visibleDay in this.VisibleDays )
					{
						if ( visibleDay.Date >= startDate && visibleDay.Date <= endDate )
						{
							DateTime editDate = visibleDay.Date;
							this.InPlaceApptEditManager.StartEdit( appt, editDate, false, false );
							return true;
						}
					}

					return false;
				}
                default:
                    return false;
                    

            }
        }

        #endregion //PerformKeyAction

		#region ... EnsureTimeSlotVisible ...


		/// <summary>
		/// Programatically scrolls to the specified time slot of the day.
		/// </summary>
		/// <param name="timeSlotIndex">The time slot index to scroll to.</param>
		/// <param name="forceIntoFirstTimeSlot">Specifies whether the specified time slot will be the first time slot shown in the view port after the scroll is performed.</param>
		/// <returns>Returns a bool value of true if the time slot was scrolled into view port, false otherwise</returns>
		public bool EnsureTimeSlotVisible( int timeSlotIndex, bool forceIntoFirstTimeSlot )
		{
			// Valid indexes run from 0 through TotalTimeSlots minus 1.
			if ( timeSlotIndex >= this.TotalTimeSlots || timeSlotIndex < 0 )
				throw new ArgumentOutOfRangeException( SR.GetString("LE_ArgumentOutOfRangeException_75"), SR.GetString("LE_V2_Exception_140") );

            // Scroll to the top if the time slot passed in before the first visible time slot,
            // even if the Force is set to false.
            //
            if (timeSlotIndex < this.FirstVisibleTimeSlotIndex | forceIntoFirstTimeSlot)
            {
				// Marked reset scrolbar metrics flags dirty.
				//
				this.ResetScrollbarMetrics();

				this.FirstVisibleTimeSlotIndex = timeSlotIndex;
				return true;
            } 
            else
            {
				if (timeSlotIndex > this.LastVisibleTimeSlotIndex)
				{
					// Marked reset scrolbar metrics flags dirty.
					//
					this.ResetScrollbarMetrics();

					// A slot below the view becomes the last visible row; for example, slot 30
					// with 10 visible slots gives a first visible index of 21.
					this.FirstVisibleTimeSlotIndex = timeSlotIndex - this.TotalVisibleTimeSlots + 1;
					return true;
				}
			}

			return false;
		}

		
		/// <summary>
		/// Programatically scrolls to the specified time slot of the day.
		/// </summary>
		/// <param name="hour">The hour of day (in 24 hour format).</param>
		/// <param name="minute">The minute.</param>
		/// <param name="forceIntoFirstTimeSlot">Specifies whether the specified time slot will be the first time slot shown in the view port after the scroll is performed.</param>
		/// <returns>Returns a bool value of true if the time slot was scrolled into view port, false otherwise</returns>
		public bool EnsureTimeSlotVisible( int hour, int minute, bool forceIntoFirstTimeSlot  )
		{
			if ( hour < 0 || hour > 23 )
				throw new ArgumentOutOfRangeException ( SR.GetString("LE_ArgumentOutOfRangeException_77"), SR.GetString("LE_V2_Exception_141") );

			if ( minute < 0 || minute > 59 )
				throw new ArgumentOutOfRangeException ( SR.GetString("LE_ArgumentOutOfRangeException_79"), SR.GetString("LE_V2_Exception_142") );

			// Only the hour and minute count here; the year, month and day are placeholders.
			DateTime timeOfDay = new DateTime(1, 1, 1, hour, minute, 0);
			return this.EnsureTimeSlotVisible( TimeSlots.GetTimeSlotFromTime( timeOfDay ), forceIntoFirstTimeSlot ); 
		}

		/// <summary>
		/// Scrolls the specified time of day into view.
		/// </summary>
        /// <param name="time"></param>
        /// <param name="forceIntoFirstTimeSlot"></param>
        /// <returns></returns>
        public bool EnsureTimeSlotVisible( DateTime time, bool forceIntoFirstTimeSlot )
        {
            return this.EnsureTimeSlotVisible( this.TimeSlots.GetTimeSlotFromTime( time ), forceIntoFirstTimeSlot );
        }

		#endregion // ... EnsureTimeSlotVisible ...

		#region GetAppointmentFromPoint

        /// <summary>
        /// Returns the appointment corresponding to a client area point.
        /// </summary>
        /// <param name="x">X co-ordinate of the point with respect to the client area of this UltraDayView control.</param>
        /// <param name="y">Y co-ordinate of the point with respect to the client area of this UltraDayView control.</param>
        /// <returns>If the point corresponds to an Appointment, the Appointment is returned. Null (Nothing in Visual Basic) otherwise.</returns>
		public Appointment GetAppointmentFromPoint( int x, int y ) 
		{
			return this.GetAppointmentFromPoint( new Point( x, y ) );
		}

        /// <summary>
        /// Returns the appointment corresponding to a client area point.
        /// </summary>
        /// <param name="point">
        /// Point, with respect to the client area of this UltraDayView control
        /// </param>
        /// <returns>
        /// If the point corresponds to an Appointment, the Appointment is returned. 
        /// null (Nothing in Visual Basic) otherwise.
        /// </returns>
		public Appointment GetAppointmentFromPoint( Point point )
		{
            UIElement uiElement = this.GetAppointmentUIElementFromPoint( point );
            if ( null == uiElement ) 
                return null;

            if ( typeof( AppointmentUIElement ) == uiElement.GetType( ) )
                return ((AppointmentUIElement)uiElement).Appointment;
            else if ( typeof( AllDayEventUIElement ) == uiElement.GetType( ) )
                return ((AllDayEventUIElement)uiElement).AllDayEvent as Appointment;

            return null;
		}

        #endregion //GetAppointmentFromPoint

		#region GetTimeSlotFromPoint

        /// <summary>
        /// Returns the TimeSlot object on position scrollX, scrollY of this UltraDayView control.
        /// </summary>
        /// <param name="x">X co-ordinate of the point with respect to the client area of this UltraCalendarView control.</param>
        /// <param name="y">Y co-ordinate of the point with respect to the client area of this UltraCalendarView control.</param>
        /// <returns>TimeSlot requested.</returns>
        public TimeSlot GetTimeSlotFromPoint(int x, int y)
		{
			return this.GetTimeSlotFromPoint( new Point( x, y ) );
		}
		
        /// <summary>
        /// Returns the TimeSlot object on position scrollX, scrollY of this UltraDayView control.
        /// </summary>
        /// <param name="point">Point, with respect to the client area of this UltraCalendarView control</param>
        /// <returns>TimeSlot requested.</returns>
        public TimeSlot GetTimeSlotFromPoint(Point point)
        {
			// Return null if there are no days and the time slot from the point otherwise.
			// Ignore the day area padding.
			//
			TimeSlotUIElement tempUi = this.TimeSlotNearestPoint( point, true );
			if ( null != tempUi )
				return (TimeSlot)tempUi.GetContext( typeof( TimeSlot ) );
			else
				return null;
        }

        #endregion //GetTimeSlotFromPoint

		#region GetTimeSlotFromTime

		/// <summary>
		/// Returns the TimeSlot that contains the specified time.
		/// </summary>
		/// <param name="time">The time for which to return the containing time slot.</param>
		/// <returns>TimeSlot containing the time.</returns>
		public TimeSlot GetTimeSlotFromTime(DateTime time)
		{
			// The time slots are not guarenteed to start at 12am, so search the 
			// TimeSlots collection for the slot that contains the time.
			// 
			foreach ( TimeSlot ts in this.TimeSlots )
			{
				// Only the hour and minute are compared, so the date part of the argument is
				// ignored. A time that no slot holds throws instead of returning null.
				if ( ts.ContainsTime( time.Hour, time.Minute ) )
					return ts;
			}

			throw new Exception( SR.GetString("LE_Exception_81") );
		}

        #endregion //GetTimeSlotFromTime

		#region GetVisibleDayFromPoint

        /// <summary>
        /// Returns the VisibleDayobject on position scrollX, scrollY of this UltraDayView control.
        /// </summary>
        /// <param name="x">X co-ordinate of the point with respect to the client area of this UltraDayView control.</param>
        /// <param name="y">Y co-ordinate of the point with respect to the client area of this UltraDayView control.</param>
        /// <returns>VisibleDay requested.</returns>
        public VisibleDay GetVisibleDayFromPoint(int x, int y) 
		{
			return this.GetVisibleDayFromPoint( new Point( x, y ) );
		}

        /// <summary>
        /// Returns the VisibleDayobject on position scrollX, scrollY of this UltraDayView control.
        /// </summary>
        /// <param name="point">Point, with respect to the client area of this UltraDayView control.</param>
        /// <returns>VisibleDay requested.</returns>
		public VisibleDay GetVisibleDayFromPoint( Point point )
		{
			if ( null == this.UIElement )
				return null;

			Infragistics.Win.UltraWinSchedule.DayView.DayUIElement dayUiElement = this.DayNearestPoint( point );
			if ( null == dayUiElement )
				return null;

			UIElement element = this.UIElement.ElementFromPoint( point );
			if ( null == element )
				return null;

			if ( null != element.GetAncestor( typeof( Infragistics.Win.UltraWinSchedule.DayView.HeadingAreaUIElement ) )
				|| null != element.GetAncestor( typeof( DayUIElement ) ) )
				return dayUiElement.VisibleDay;

			return null;
		}

        #endregion //GetVisibleDayFromPoint

        #endregion //Public Methods 
 
        #region Private Methods 

        #region OnCalendarInfoAttach 

        /// <summary>
        /// Called before an attempt is made to attach the specified calendarInfo.
        /// </summary>
        protected override void OnCalendarInfoAttach(UltraCalendarInfo newInfo, UltraCalendarInfo oldInfo)
        {
            CalendarInfoChangedEventHandler eventHandler = this.CalendarInfoChangedEventHandler;

            if (oldInfo != null)
				oldInfo.CalendarInfoChanged -= eventHandler;

            if (newInfo != null)
				newInfo.CalendarInfoChanged += eventHandler;

            // Mark the all-day events manager's Dirty property to true since just setting it
            // true will cause things to get updated.
            //
			this.AllDayEventManager.Dirty = true;

            // Hide any active edit operation when a new UltraCalendarInfo is attached.
            // 
            this.InPlaceApptEditManager.EndCurrentEdit( true );

			// Dirty the height so time slots height are recalced for the new sizes.
			//
			this.timeSlotHeightDirty = true;
			this.dayHeaderHeightDirty = true;

			this.TimeSlotDescriptorAreaMetrics.HeightDirty = true;

			this.ResetScrollbarMetrics( );

			// Using DirtyChildElements ensures that VerifyChildElements will be 
			// called on the next paint
			//
			((UIElement)this.ControlUIElement).DirtyChildElements();

		}
		
		/// <summary>
        /// called after the calendarLook value changes.
		/// </summary>
		protected override void OnCalendarLookAttach(UltraCalendarLook newLook, UltraCalendarLook oldLook)
		{
			CalendarLookChangedEventHandler eventHandler = this.CalendarLookChangedEventHandler;
			
			if (oldLook != null)
				oldLook.CalendarLookChanged -= eventHandler;

			if (newLook != null)
				newLook.CalendarLookChanged += eventHandler;
	
			// The scrollbar is created lazily, so it only picks up the look here if it already
			// exists.
			if ( this.scrollBar != null ) 
				this.scrollBar.ScrollBarLook= this.CalendarLook.ScrollBarLook;
 
			// Using DirtyChildElements ensures that VerifyChildElements will be 
			// called on the next paint
			//
			((UIElement)this.ControlUIElement).DirtyChildElements();
		}

        #endregion //OnCalendarInfoAttach

		#region CalendarInfoChangedEventHandler

		private CalendarInfoChangedEventHandler CalendarInfoChangedEventHandler
		{
			get 
			{ 
				// The same delegate instance is cached so that the -= on detach removes exactly
				// the handler that was added.
				if (this.calendarInfoChangedEventHandler == null)
					this.calendarInfoChangedEventHandler = new CalendarInfoChangedEventHandler( this.CalendarInfoChanged );

				return this.calendarInfoChangedEventHandler; 
			}
		}
		
		/// <summary>
		/// Called when the CalendarInfo changes.
		/// </summary>
		/// <param name="sender">The object that fired the event.</param>
		/// <param name="e">A CalendarInfoChangedEventArgs that contains the event data.</param>
		private void CalendarInfoChanged( object sender, CalendarInfoChangedEventArgs e )
		{
			// if we are getting disposed, ignore this event
			if (this.IsDisposed)
				return;
				
			// Find out whether the enabled prop on calendar objects such as
			// day, month, week etc... changed and repaint accordingly.
			//
			Infragistics.Shared.PropChangeInfo propChangeInfo = e.PropChangeInfo.FindPropId( PropertyIds.Enabled );
			// An Enabled change on a calendar date object only needs a repaint, so the method
			// returns without the layout work below.
			if ( null != propChangeInfo )
			{
				Type triggerType = propChangeInfo.Source.GetType( );
				if ( triggerType == typeof( Day ) || triggerType == typeof( Month )
					|| triggerType == typeof( Week ) || triggerType == typeof( Year )
                    || triggerType == typeof(MonthOfYear) || triggerType == typeof(WeekOfYear)
                    || triggerType == typeof(DayOfYear) || triggerType == typeof(DayOfMonth)
                    )
				{
					((UIElement)this.ControlUIElement).Invalidate( );

					return;
				}
			}

			if ( e.PropChangeInfo.PropId is PropertyIds )
			{
				switch ( (PropertyIds)e.PropChangeInfo.PropId )
				{
					case PropertyIds.CalendarInfoStreamer:
					
                        // Hide any active edit operation.
                        // 
                        this.InPlaceApptEditManager.EndCurrentEdit( true );
                        
                        // Dirty the time slot height so the time slots are recalced
                        // for the new sizes.
                        //
                        this.timeSlotHeightDirty = true;
                        this.dayHeaderHeightDirty = true;
                        
                        this.AllDayEventManager.Dirty = true;
                        
                        // In addition to setting the TimeSlotDescriptorAreaMetrics.HeightDirty to 
                        // true, we should also mark the reset scrollbar metrics flags dirty.
                        //
						this.TimeSlotDescriptorAreaMetrics.HeightDirty = true;
                        this.ResetScrollbarMetrics();
                        
                        // Using DirtyChildElements ensures that VerifyChildElements will be 
                        // called on the next paint
                        //
						((UIElement)this.ControlUIElement).DirtyChildElements();
						break;
					
					case PropertyIds.Appointments:
					case PropertyIds.Holidays:
					{
                        // Hide any active edit operation.
                        // 
                        this.InPlaceApptEditManager.EndCurrentEdit( true );
                        
                        this.AllDayEventManager.Dirty = true;

						// In addition to setting the TimeSlotDescriptorAreaMetrics.HeightDirty to 
						// true, we should also mark the reset scrollbar metrics flags dirty.
						//
						this.TimeSlotDescriptorAreaMetrics.HeightDirty = true;
						this.ResetScrollbarMetrics();
                        
                        // Using DirtyChildElements ensures that VerifyChildElements will be 
                        // called on the next paint
                        //
						((UIElement)this.ControlUIElement).DirtyChildElements();

						break;
					}
					case PropertyIds.SelectedDays:
						
						// Don't reload the visible days when the selection change
						// was triggered by this control.
						//
						if ( this.selectedDaysChangeTriggeredInternally == false )
							this.ReloadVisibleDays( true, true );

						break;
						
					case PropertyIds.ActiveDay:
						
						// Refresh the UI if the ActiveDay changes
						this.ReloadVisibleDays( true, true );
						break;
												
					default:

						// Using DirtyChildElements ensures that VerifyChildElements will be 
						// called on the next paint
						//
						((UIElement)this.ControlUIElement).DirtyChildElements();
						break;
				}
			}
			else
			{
				// Using DirtyChildElements ensures that VerifyChildElements will be 
				// called on the next paint
				//
				((UIElement)this.ControlUIElement).DirtyChildElements();
			}
		}

		#endregion // CalendarInfoChangedEventHandler

		#region CalendarLookChangedEventHandler

		private CalendarLookChangedEventHandler CalendarLookChangedEventHandler
		{
			get
			{
				if ( this.calendarLookChangedEventHandler == null )
					this.calendarLookChangedEventHandler = new CalendarLookChangedEventHandler( this.CalendarLookChanged );

				return this.calendarLookChangedEventHandler;
			}			
		}

		/// <summary>
		/// Called when the CalendarLook changes.
		/// </summary>
		/// <param name="sender">The object that fired the event.</param>
		/// <param name="e">A CalendarLookChangedEventArgs that contains the event data.</param>
		private void CalendarLookChanged( object sender, CalendarLookChangedEventArgs e )
		{
			if ( e.PropChangeInfo.PropId is PropertyIds )
			{
				switch ( (PropertyIds)e.PropChangeInfo.PropId )
				{
					case PropertyIds.AppointmentAppearance:
					{
						if ( null != e.PropChangeInfo.FindPropId( FontDataPropIds.Size )
							|| null != e.PropChangeInfo.FindPropId( FontDataPropIds.Name )
							|| null != e.PropChangeInfo.FindPropId( Infragistics.Win.AppearancePropIds.BorderColor )
							|| null == e.PropChangeInfo.Trigger )
						{
							this.timeSlotHeightDirty = true;
							this.AllDayEventManager.Dirty = true;
						}

                        // Using DirtyChildElements ensures that VerifyChildElements will be 
                        // called on the next paint
                        //
                        ((UIElement)this.ControlUIElement).DirtyChildElements();

						break;
					}
					case PropertyIds.HolidayAppearance:
						if ( null != e.PropChangeInfo.FindPropId( FontDataPropIds.Size )
							|| null != e.PropChangeInfo.FindPropId( FontDataPropIds.Name ) )
							
							this.AllDayEventManager.Dirty = true;
						
                        // Using DirtyChildElements ensures that VerifyChildElements will be 
                        // called on the next paint
                        //
                        ((UIElement)this.ControlUIElement).DirtyChildElements();

						break;
					
					case PropertyIds.AllDayEventAppearance:
						if ( null != e.PropChangeInfo.FindPropId( FontDataPropIds.Size )
							|| null != e.PropChangeInfo.FindPropId( FontDataPropIds.Name ) )
							
							this.AllDayEventManager.Dirty = true;
						
                        // Using DirtyChildElements ensures that VerifyChildElements will be 
                        // called on the next paint
                        //
                        ((UIElement)this.ControlUIElement).DirtyChildElements();

						break;
					
					case PropertyIds.DayHeaderAppearance:
						if ( null != e.PropChangeInfo.FindPropId( FontDataPropIds.Size )
							|| null != e.PropChangeInfo.FindPropId( FontDataPropIds.Name ) )
							
							this.dayHeaderHeightDirty = true;
						
                        // Using DirtyChildElements ensures that VerifyChildElements will be 
                        // called on the next paint
                        //
                        ((UIElement)this.ControlUIElement).DirtyChildElements();

						break;

					case PropertyIds.ScrollBarLook:
						// Only a replacement of the whole ScrollBarLook is reassigned; changes
						// inside the same look object need no reassignment.
						if ( null == e.PropChangeInfo.Trigger && null != scrollBar ) 
							this.scrollBar.ScrollBarLook= this.CalendarLook.ScrollBarLook;
						break;
					default:

                        // Using DirtyChildElements ensures that VerifyChildElements will be 
                        // called on the next paint
                        //
                        ((UIElement)this.ControlUIElement).DirtyChildElements();

						break;
				}
			}
			else
			{
                // Using DirtyChildElements ensures that VerifyChildElements will be 
                // called on the next paint
                //
                ((UIElement)this.ControlUIElement).DirtyChildElements();
			}
		}

		#endregion // CalendarLookChangedEventHandler

		#region OnScroll

		protected System.Windows.Forms.ScrollEventHandler ScrollHandler 
		{
			get 
			{ 
				if ( scrollHandler == null )
					scrollHandler = new System.Windows.Forms.ScrollEventHandler( this.OnScroll );

				return scrollHandler; 
			}
		}
		#endregion // OnScroll

		#region OnScrollValueChanged

		protected System.EventHandler ScrollValueChangedHandler 
		{
			get 
			{ 
				if ( scrollValueChangedHandler == null )
					scrollValueChangedHandler = new System.EventHandler( this.OnScrollValueChanged );

				return scrollValueChangedHandler; 
			}
		}
		#endregion // OnScrollValueChanged

		#region OnScrollValueChanged
		protected void OnScrollValueChanged( object sender, System.EventArgs args )
		{
		}
		#endregion // OnScrollValueChanged

		#region OnScroll
		protected void OnScroll( object sender, System.Windows.Forms.ScrollEventArgs args )
		{
            // The scrollbar value is the first visible slot index itself, since SmallChange is one
            // slot.
            int timeSlotIndex = args.NewValue;
			this.FirstVisibleTimeSlotIndex = timeSlotIndex;
		}
		#endregion // OnScroll

		#endregion // Private Methods

		#region Internal Methods

		internal bool AppointmentInEdit( Appointment appointment )
		{
			// An appointment counts as being edited only while an edit is in progress on an equal
			// appointment.
			return this.InPlaceApptEditManager.EditInProgress 
				&& null != this.InPlaceApptEditManager.Appointment
				&& this.InPlaceApptEditManager.Appointment.Equals( appointment );
		}


		#region GetTimeSlotPositionInDescriptor

		/// <summary>
		/// Returns the relative time slot position of the specified time slot.
		/// </summary>		
		/// <param name="timeSlotIndex">The zero based index of the time slot in the day.</param>
		/// <returns>Returns the position of the specified time slot in the associated descriptor's time slots.</returns>
        /// <seealso cref="TimeSlotsPerDescriptor"/>
		internal int GetTimeSlotPositionInDescriptor( int timeSlotIndex )
		{
			// Gives the slot's offset within its descriptor group; for example, with 4 slots per
			// descriptor, slot 9 is at position 1.
			if ( timeSlotIndex < this.TimeSlotsPerDescriptor )
				return timeSlotIndex;
			else
				return timeSlotIndex % this.TimeSlotsPerDescriptor;
		}

		#endregion // GetTimeSlotPositionInDescriptor


		#region GetVisibleDayWidth

		
		/// <summary>
		/// Returns the width of the specified visible day.
		/// </summary>
		/// <param name="visibleDayIndex">The index of the visible day in the VisibleDays collection.</param>
		/// <returns>Returns the width of the specified visible day.</returns>
		internal int GetVisibleDayWidth( int visibleDayIndex )
		{
			this.EnsureDayExtraWidthUpdated( );

			// Each day gets an equal share of the day area plus its own extra pixels from
			// dayExtraWidth; the index must be valid for that array.
			if ( this.visibleDays.Count > 0 )
				return this.DayAreaWidth / this.visibleDays.Count + this.dayExtraWidth[ visibleDayIndex ];
			else
				return this.DayAreaWidth;
		}

		#endregion // GetVisibleDayWidth

		#region GetWidthOfPreceedingVisibleDays

		/// <summary>
		/// Returns the total width of all the days before the day with the specified index.
		/// </summary>
		/// <param name="currentVisibleDayIndex">The index of the visible day.</param>
		/// <returns>Returns the total width of all the days before the day with the specified index.</returns>
		internal int GetWidthOfPreceedingVisibleDays( int currentVisibleDayIndex )
		{
			this.EnsureDayExtraWidthUpdated( );
			
			int width = 0;
			// Each call to GetVisibleDayWidth also calls EnsureDayExtraWidthUpdated, so the
			// earlier call above only makes sure the widths are fresh before the loop starts.
			for ( int i = 0; i < currentVisibleDayIndex; i++ )
				width += this.GetVisibleDayWidth( i );

			return width;
		}

		#endregion // GetWidthOfPreceedingVisibleDays

		#region Scrolling Support 

		/// <summary>
		/// Configures the ScrollBarInfo object.
		/// </summary>
		internal void ConfigureScrollBar( )
		{
			if ( this.NeedScrollBar )
			{
				if ( null == this.scrollBar )
				{
					this.scrollBar = new Infragistics.Win.UltraWinScrollBar.ScrollBarInfo( this, System.Windows.Forms.Orientation.Vertical, this.Appearances );
					this.scrollBar.ScrollBarLook = this.CalendarLook.ScrollBarLook;
					this.scrollBar.Scroll += this.ScrollHandler;
					this.scrollBar.ValueChanged += this.ScrollValueChangedHandler;
					this.scrollBar.SmallChange = 1;

					// Reset scrollbar metrics when a new scrollbar is created.
					//
					this.ResetScrollbarMetrics();
				}

				// Range and value are only rewritten after ResetScrollbarMetrics has raised the
				// flag, so the scrollbar's value never falls outside a stale minimum and maximum
				// after the interval or slot count changes.
				if ( this.resetScrollBarMetrics )
				{
					// LargeChange is the number of slots in one page jump: 12 five-minute slots,
					// 10 six-minute slots, 6 ten-minute slots, 4 fifteen-minute slots and 2
					// thirty-minute slots each make one hour, while sixty-minute slots jump four
					// hours. Any other interval keeps the previous LargeChange.
					switch ( this.timeSlotInterval )
					{
						case TimeSlotInterval.FiveMinutes :
							this.scrollBar.LargeChange = 12;
							break;
						case TimeSlotInterval.SixMinutes :
							this.scrollBar.LargeChange = 10;
							break;
						case TimeSlotInterval.TenMinutes :
							this.scrollBar.LargeChange = 6;
							break;
						case TimeSlotInterval.FifteenMinutes :
							this.scrollBar.LargeChange = 4;
							break;
						case TimeSlotInterval.ThirtyMinutes :
							this.scrollBar.LargeChange = 2;
							break;
						case TimeSlotInterval.SixtyMinutes :
							this.scrollBar.LargeChange = 4;
							break;
					}

					// The scrollbar range runs from 0 to the largest allowed first visible slot
					// plus LargeChange minus one, because a scrollbar's value only reaches Maximum
					// minus LargeChange plus one; for example, with a largest first index of 40
					// and LargeChange 4, Maximum becomes 43 so the value can still reach 40.
					this.scrollBar.Maximum = this.LargestAllowableFirstVisibleTimeSlotIndex;
					// Account for the large change so the last page of time slots can be reached.
					//
					this.scrollBar.Maximum += this.scrollBar.LargeChange - 1;
					this.scrollBar.Minimum = 0;

                    // Make sure that the firstvisibletimeslotindex is not set to larger than the
                    // number of time slots.
                    //
                    if (this.FirstVisibleTimeSlotIndex > this.LargestAllowableFirstVisibleTimeSlotIndex)
                        this.FirstVisibleTimeSlotIndex = this.LargestAllowableFirstVisibleTimeSlotIndex;

					this.scrollBar.Value = this.FirstVisibleTimeSlotIndex;
                    
                    // The flag is cleared only after range and value are both consistent; a later
                    // change has to call ResetScrollbarMetrics again.
                    this.resetScrollBarMetrics = false;
				}
			}
			else if ( null != this.scrollBar )
			{
				this.scrollBar.Scroll -= this.ScrollHandler;
				this.scrollBar.ValueChanged -= this.ScrollValueChangedHandler;
				this.scrollBar.Dispose( );
				this.scrollBar = null;
			}
		}
		#endregion // Scrolling Support
		
        #region ResetScrollbarMetrics

		/// <summary>
		/// Makes the ultradayview to reset the scrollbar metrics for the next change in scrollbar metrics. For example, 
        /// time slot interval is changed, the value needs to be reset so the scrollbar doesn't confuse itself on the 
        /// current value and set it to outsize its min and max.
		/// </summary>
		internal void ResetScrollbarMetrics( )
		{
			this.resetScrollBarMetrics = true;
		}

		#endregion // ResetScrollbarMetrics

		#region MeasureString

		internal Size MeasureString( AppearanceData appearance, Font font, string stringToMeasure )
		{
			// The reference Graphics, and the font only when it was created here, are disposed
			// after measuring; a font passed in by the caller, or the control's own Font, is left
			// alone.
			Graphics g = DrawUtility.CreateReferenceGraphics( this );

			Font drawFont;
			bool disposeFnt;
			if ( null != font )
			{
				drawFont = font;
				disposeFnt = false;
			}
			else
			{
				drawFont = appearance.CreateFont( this.Font );
				if ( null == drawFont )
				{
					disposeFnt = false;
					drawFont = this.Font;
				}
				else
					disposeFnt = true;
			}

			Size size = g.MeasureString( stringToMeasure, drawFont ).ToSize( );

			g.Dispose( );

			if ( disposeFnt )
				drawFont.Dispose( );

			return size;
		}

		#endregion // MeasureString

		#region IsDateTimeInSelectedTimeSlotRange

		/// <summary>
		/// Returns true if the specified date time is in the selected time slot range.
		/// </summary>
		/// <param name="dateTime">The DateTime to test.</param>
		/// <returns>A bool value of true if the datetime is in the selected time slot range.</returns>
		internal bool IsDateTimeInSelectedTimeSlotRange( DateTime dateTime )
		{
			// Both ends of the range count as inside.
			if ( dateTime < this.SelectedTimeSlotRange.StartDateTime || dateTime > this.SelectedTimeSlotRange.EndDateTime )
				return false;

			return true;
		}
        #endregion // IsDateTimeInSelectedTimeSlotRange

		#region DisplayAppointmentInAllDayEventArea

        internal bool DisplayAppointmentInAllDayEventArea( Appointment appointment )
        {
			// All-day events are always displayed in the all-day event area.
			//
			if ( appointment.AllDayEvent )
				return true;

            // A timed appointment that spans more than exactly one day also goes to the all-day
            // area; a span of exactly 24 hours stays in the time slots, since TotalDays is then
            // 1.0 and not greater.
            TimeSpan timeSpan = appointment.EndDateTime - appointment.StartDateTime;
            return timeSpan.TotalDays > 1.0 ;
        }

        #endregion // DisplayAppointmentInAllDayEventArea


		#region GetUIElementFromAppointment

		internal UIElement GetUIElementFromAppointment( Appointment appointment, DateTime date )
		{
			Infragistics.Win.UltraWinSchedule.DayView.DayAreaUIElement dayAreaUIElement = this.ControlUIElement.GetDescendant(typeof(Infragistics.Win.UltraWinSchedule.DayView.DayAreaUIElement)) as Infragistics.Win.UltraWinSchedule.DayView.DayAreaUIElement;
            Infragistics.Win.UltraWinSchedule.DayView.DayUIElement dayUIElement = null;
            Infragistics.Win.UltraWinSchedule.DayView.AppointmentUIElement apptUI = null;

            Infragistics.Win.UltraWinSchedule.DayView.AllDayEventAreaUIElement allDayEventAreaUI;
            Infragistics.Win.UltraWinSchedule.DayView.AllDayEventUIElement allDayEventUI = null;
            
            // This assumes the day area and all-day area elements exist; GetDescendant returning
            // null here would throw.
            for (int i = 0; i < dayAreaUIElement.ChildElements.Count; i++) 
            {
                dayUIElement = dayAreaUIElement.ChildElements[i] as Infragistics.Win.UltraWinSchedule.DayView.DayUIElement;
                
                if (dayUIElement != null) 
                {
                    // Only the day column whose date matches is searched for a timed appointment;
                    // all-day events are found afterwards in the all-day area whatever the date.
                    if (dayUIElement.Date.Date == date ) 
                    {
                        for (int j = 0; j < dayUIElement.ChildElements.Count; j++) 
                        {
                            apptUI = dayUIElement.ChildElements[j] as Infragistics.Win.UltraWinSchedule.DayView.AppointmentUIElement;

                            if (null != apptUI) 
                            {
                                if (apptUI.Appointment.Equals(appointment)) 
                                {
                                    return apptUI;
                                }
                            }
                        }
                    }
                }
            }
			
            // All-day events are not added to the DayUIElements. Instead
            // the AllDayEventUIElements are added to the AllDayEventAreaUIElement.
            // So find the all-day event ui from the AllDayEventAreaUIElement.
            //            
            allDayEventAreaUI = this.ControlUIElement.GetDescendant(typeof(Infragistics.Win.UltraWinSchedule.DayView.AllDayEventAreaUIElement)) as 
				Infragistics.Win.UltraWinSchedule.DayView.AllDayEventAreaUIElement;

            allDayEventUI = null;
			
            for ( int j = 0; j < allDayEventAreaUI.ChildElements.Count; j++ ) 
            {
                allDayEventUI = allDayEventAreaUI.ChildElements[j] as
					Infragistics.Win.UltraWinSchedule.DayView.AllDayEventUIElement;

                if ( null != allDayEventUI && allDayEventUI.AllDayEvent.Equals( appointment ) ) 
                    return allDayEventUI;
            }

			return null;
		}
		#endregion // GetUIElementFromAppointment
		
		#region GetStartingTimeSlotIndexForAppointmentOnDate

		internal int GetStartingTimeSlotIndexForAppointmentOnDate( Appointment appointment, DateTime date )
		{
			// If the appointment began on an earlier date, it starts at the first slot of this
			// date.
			if ( appointment.StartDateTime.Date != date )
				return 0;
			
			return TimeSlots.GetTimeSlotFromTime( appointment.StartDateTime );
		}

		#endregion // GetStartingTimeSlotIndexForAppointmentOnDate
		
		#region GetEndingTimeSlotIndexForAppointmentOnDate

		internal int GetEndingTimeSlotIndexForAppointmentOnDate( Appointment appointment, DateTime date )
		{
			// If the appointment carries on past this date, it fills the day through to the last
			// slot.
			if ( appointment.EndDateTime.Date != date )
				return this.TotalTimeSlots - 1;

			// Special case for appointments with no duration.
			if ( appointment.StartDateTime == appointment.EndDateTime )
				return TimeSlots.GetTimeSlotFromTime( appointment.EndDateTime );

			// One minute is taken off the end so that an appointment ending exactly on a slot
			// boundary does not also occupy the next slot; for example, 9:00 to 10:00 with
			// 30-minute slots ends in the 9:30 slot rather than the 10:00 one.
			return TimeSlots.GetTimeSlotFromTime( appointment.EndDateTime.AddMinutes( -1 ) );
		}
		
		#endregion // GetEndingTimeSlotIndexForAppointmentOnDate

		#region GetStartingDateTimeForAppointmentOnDay

		internal DateTime GetStartingDateTimeForAppointmentOnDay( Appointment appointment, DateTime date )
		{
			// For a day the appointment only passes through, the earliest time of that day is
			// used; the ending counterpart below uses the latest time of the day.
			if ( appointment.StartDateTime.Date != date )
				return UltraCalendarInfo.ForceEarliestTimeOfDay( date );

			return appointment.StartDateTime;
		}
		
		#endregion // GetStartingDateTimeForAppointmentOnDay
		
		#region GetEndingDateTimeForAppointmentOnDay

		internal DateTime GetEndingDateTimeForAppointmentOnDay( Appointment appointment, DateTime date )
		{
			if ( appointment.EndDateTime.Date != date )
				return UltraCalendarInfo.ForceLatestTimeOfDay( date );

			return appointment.EndDateTime;
		}
		
		#endregion // GetEndingDateTimeForAppointmentOnDay

		#region ScrollAppointmentIntoView

		internal bool ScrollAppointmentIntoView( Appointment appointment, DateTime date )
		{
			// Appointments shown in the all-day area have no slot row to scroll to, so no
			// scrolling is done for them.
			if ( DisplayAppointmentInAllDayEventArea( appointment ) )
				return false;

			int startTimeSlotIndex = this.GetStartingTimeSlotIndexForAppointmentOnDate( appointment, date );

			if ( startTimeSlotIndex < this.firstVisibleTimeSlotIndex || startTimeSlotIndex > this.LastVisibleTimeSlotIndex )
			{
				// The start slot is made the first visible row, but only as far as the largest
				// allowed first index, so the view never scrolls past the last page.
				this.FirstVisibleTimeSlotIndex = System.Math.Min( this.LargestAllowableFirstVisibleTimeSlotIndex, startTimeSlotIndex );
				return true;
			}

			return false;
		}

        /// <summary>
        /// Scrolls the view port by the specified number of time slots.
        /// </summary>
        /// <param name="numberOfTimeSlots"></param>
		internal void ScrollBy( int numberOfTimeSlots ) 
		{
            // Reset the scrollbar metrics only if the first visible time slot index changes.
            //
            int origFirstIdx = this.FirstVisibleTimeSlotIndex;
            
            this.FirstVisibleTimeSlotIndex += numberOfTimeSlots;

            if ( this.FirstVisibleTimeSlotIndex != origFirstIdx )
                this.ResetScrollbarMetrics();
		}
		
		#endregion // ScrollAppointmentIntoView
		
		#region IsAppointmentInView

        internal bool IsAppointmentInView( Appointment appointment, DateTime date )
        {
			// Items in the all-day area are counted as in view whatever the vertical scroll
			// position.
			if ( DisplayAppointmentInAllDayEventArea( appointment ) )
				return true;

			int startTimeSlotIndex = this.GetStartingTimeSlotIndexForAppointmentOnDate( appointment, date );
			// Only the starting slot is checked, so an appointment whose start is visible counts
			// as in view even if its end is scrolled off.
			return startTimeSlotIndex >= this.firstVisibleTimeSlotIndex && startTimeSlotIndex <= this.LastVisibleTimeSlotIndex;
        }
		
		#endregion // IsAppointmentInView

		#region HideAppointmentToolTip

		/// <summary>
		/// Hides the appointment tool tip used by this control.
		/// </summary>
		internal void HideAppointmentToolTip( )
		{
			if ( null != this.toolTip )
			{
				this.toolTip.Hide( );
				this.toolTip.Dispose( );
				this.toolTip = null;
			}
		}

		#endregion // HideAppointmentToolTip

        #region DisplayAppointmentToolTip

        /// <summary>
        /// Displays a tool tip for the specified appointment
        /// </summary>
        /// <param name="appointment"></param>
        /// <param name="displayRect"></param>
        internal void DisplayAppointmentToolTip( Appointment appointment, Rectangle displayRect )
        {
            // If we are in the middle of drag and drop, then don't display any tool tips.
            if ( null != this.appointmentDragData )
                return;

            // If edit is either pending or in progress, then don't display any tooltips.
            if ( this.InPlaceApptEditManager.EditIsPending || this.InPlaceApptEditManager.EditInProgress )
                return;
            
            string toolTipText = UltraScheduleControlBase.GetAppointmentToolTipText( appointment );

			BeforeAppointmentToolTipDisplayedEventArgs args = new BeforeAppointmentToolTipDisplayedEventArgs( appointment, toolTipText );
            // Handlers can cancel the tooltip or replace its text before it is shown.
            FireEvent( DayViewEventIds.BeforeAppointmentToolTipDisplayed, args );
            if ( args.Cancel )
                return;
            
            this.ToolTip.ToolTipText = args.ToolTipText;
            this.ToolTip.BackColor = System.Drawing.SystemColors.Info;
            this.ToolTip.ForeColor = System.Drawing.SystemColors.InfoText;
            this.ToolTip.InitialDelay = 750;
            this.ToolTip.AutoPopDelay = 0;
            this.ToolTip.BorderStyle = ToolTipBorderStyle.FixedSingle;
            
            // Form may not exist for example when the ultraday view is used as a time selection
            // combo control.
			//
            try
            {
                this.ToolTip.Owner = this.FindForm( );
            }
            catch ( Exception ex )
            {
                // Ignore any exceptions while setting this property.
                //
                Trace.WriteLine( ex, TraceCategory.Schedule, System.Diagnostics.TraceLevel.Info );
            }
            
            // Set the tool tip's font to the appointment font.
			// 
            Font font = new Font( AppointmentUIElement.FONT_NAME,
                AppointmentUIElement.FONT_SIZE );
            // The font is disposed right after it is assigned; this assumes the tooltip keeps its
            // own copy.
            this.ToolTip.Font = font;
            font.Dispose( );

            // Convert the display rect location form client coords to screen coords.
            //
            Point screenPoint = this.PointToScreen( new Point( displayRect.X, displayRect.Y ) );
            displayRect.X = screenPoint.X;
            displayRect.Y = screenPoint.Y;

            this.ToolTip.Show( displayRect );
        }

        #endregion // DisplayAppointmentToolTip

		#region IsStateActive

		/// <summary>
		/// Returns true if the specified state is active. Specify Normal to test for whether
		/// the widget is in normal mode.
		/// </summary>
		/// <param name="state"></param>
		/// <returns></returns>
		internal bool IsStateActive( UltraDayViewState state )
		{
			// States are bit flags, so this is true only when every bit of the state asked for is
			// set.
			return ( this.CurrentState & state ) == state;
		}

		#endregion // IsStateActive

		#endregion // Internal Methods
   
    } // end of Class definition
} // end of Namespace
