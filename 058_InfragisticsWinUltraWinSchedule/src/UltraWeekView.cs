using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule.WeekView;
using Infragistics.Shared;
using System.Drawing.Design;

namespace Infragistics.Win.UltraWinSchedule
{
	#region UltraWeekView Class
	/// <summary>
	/// A UI control for displaying Calendar information in a format that displays a week's worth of the given year's information on the screen at a time.
	/// </summary>
	[ToolboxBitmap(typeof(UltraWeekView))]
	[Designer(typeof(Infragistics.Win.UltraControlDesigner))]
	[System.ComponentModel.DefaultProperty("Name")]
	[System.ComponentModel.DefaultEvent("Click")]
	[System.ComponentModel.LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider))]
	public class UltraWeekView : UltraMonthViewSingleBase, Infragistics.Shared.IUltraLicensedComponent
	{
		#region Member Variables

		private UIElement mainElement;
		private Week week;
		private UIElementBorderStyle borderStyleDayHeader;
		private UIElementBorderStyle defaultBorderStyleDayHeader = UIElementBorderStyle.Default;
		private DateTime scrollDate;
		private int scrollChangeLarge = 1;
		private int defaultScrollChangeLarge = 1;
		private Infragistics.Win.UltraWinSchedule.WeekView.KeyActionMappings keyActionMappings;
		private bool allowMouseWheel;
		#endregion // Member Variables

		#region Constructor
		
		/// <summary>
		/// Initializes a new instance of the <see cref="UltraWeekView"/> Class.
		/// </summary>
		public UltraWeekView()
        {
            // A missing license file is only traced, so the control can still be created.
            try
            {
                this.license = LicenseManager.Validate(typeof(Infragistics.Win.UltraWinSchedule.UltraWeekView), this) as Infragistics.Shared.UltraLicense;
            }
            catch (System.IO.FileNotFoundException ex)
            {
                Act.Shared.Diagnostics.Trace.WriteLine(
                    ex,
                    Act.Shared.Diagnostics.TraceCategory.LicenseManagement,
                    System.Diagnostics.TraceLevel.Info);
            }


			// The main element must exist before the bounds are set, since layout goes through it.
			// The default size is 300 by 225 pixels.
			this.mainElement = new UltraWeekViewUIElement( this );
			this.SetBoundsCore(0,0,300,225,BoundsSpecified.All);

		}
		
		#endregion // Constructor

		#region AllowMouseWheel

		/// <summary>
		/// Gets/sets whether the scrolling with the mouse wheel is enabled.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Always)]
		public bool AllowMouseWheel
		{
			get
			{
				return this.allowMouseWheel;
			}
			set
			{
				this.allowMouseWheel = value;
			}
		}

		#endregion //AllowMouseWheel

		#region About

		/// <summary>
		/// Used to display the 'About' box 
		/// </summary>
		[Editor(typeof(Infragistics.Shared.AboutDialogEditor), typeof(UITypeEditor))]
		[ParenthesizePropertyName(true)]
		[LocalizedCategory("LC_Design")]
		[LocalizedDescription("LD_UltraWeekView_P_About")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DesignOnly (true)]
		public object About
		{   
			get
			{
				return null;
			}
		}
		#endregion // About

		#region ILicensedComponent
		Infragistics.Shared.UltraLicense IUltraLicensedComponent.License 
		{
			get
			{
				return this.license;
			}
		}
		#endregion
		
		#region IsInputKey
		/// <summary>
		/// Keys mapped for the current state are kept by the control instead of being used for
		/// dialog navigation. Without focus no key is claimed.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
        {
            // are we on the control at all?
            if (!this.ContainsFocus)
                return false;

            // The state flags decide which mappings apply. For example, Enter may edit only when a
            // pivot activity exists.
            if (this.KeyActionMappings.IsKeyMapped(keyData, (long)this.CurrentState))
                return true;

            return base.IsInputKey(keyData);
        }

		#endregion // IsInputKey

		#region ControlUIElement

		/// <summary>
		/// Returns a refernce to the main UIElement associated with this control.
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
			{
				get
				{
					return (UltraWeekViewUIElement)mainElement;
				}
			}

		#endregion ControlUIElement

		#region OnCalendarLookChanged

		/// <summary>
		///  Handles CalendarLookChanged events on the CalendarLook object.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		protected override void OnCalendarLookChanged(object sender, CalendarLookChangedEventArgs args)
		{
			this.DirtyControlChildElements(true);

			// Only ScrollBarLook changes made on the look itself, with no trigger from a
			// sub-object, are copied to the scrollbar. Every change redraws the control first.
			if ( args.PropChangeInfo.PropId is PropertyIds )
			{
				PropertyIds propId = (PropertyIds)args.PropChangeInfo.PropId;
				if ( propId == PropertyIds.ScrollBarLook )					
				{
					if ( args.PropChangeInfo.Trigger == null )
					{
						if ( this.scrollBar != null )						
							this.scrollBar.ScrollBarLook = this.CalendarLook.ScrollBarLook;
					}
				}
			}
		}

		#endregion OnCalendarLookChanged

		#region OnCalendarInfoChanged

		/// <summary>
		/// Handles CalendarInfoChanged events on the CalendarInfo object.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		protected override void OnCalendarInfoChanged(object sender, CalendarInfoChangedEventArgs args)
		{
			// Nothing to refresh before the week area element exists.
			WeekAreaUIElement element = (WeekAreaUIElement)this.ControlUIElement.GetDescendant( typeof(WeekAreaUIElement) );
			if ( element == null ) 
				return;


			PropertyIds id = (PropertyIds)args.PropChangeInfo.PropId;
			switch( id )
			{
				case PropertyIds.Appointments:
				case PropertyIds.Holidays:
				case PropertyIds.Notes:
					if ( element != null )
						element.DirtyChildElements(true);
					break;
				// Year, month or day changes dirty only the affected day when a Day started the
				// change. Otherwise the whole week area is redrawn.
				case PropertyIds.YearsList:
				case PropertyIds.DaysOfMonth:
				case PropertyIds.DaysOfYear:
					Day day = null;
					day = (Day)args.PropChangeInfo.FindSource( typeof(Day) );
					if ( day != null )
					{
						DayUIElement dayElement = this.FindDayUIElement( day.Date );
						if ( dayElement != null )
							dayElement.DirtyChildElements(true);
					}
					else
						element.DirtyChildElements(true);
					break;
				// Changing visible weekdays or the first weekday moves the first shown day, so the
				// scroll anchor is rebuilt from the current week.
				case PropertyIds.DaysOfWeek:
					this.firstScrollDate = GetFirstVisibleDayAsDateTime();
					this.ControlUIElement.DirtyChildElements(true);
					break;
				case PropertyIds.FirstDayOfWeek:
					this.firstScrollDate = GetFirstVisibleDayAsDateTime();
					this.ControlUIElement.DirtyChildElements(true);
					break;
				case PropertyIds.SelectedDays:
					if ( element != null )
						element.DirtyChildElements();
					break;
				case PropertyIds.SelectedAppointments:
				case PropertyIds.SelectedHolidays:
				case PropertyIds.SelectedNotes:
					this.ControlUIElement.DirtyChildElements(true);
					break;
				// Selection type changes replace the selection strategy, and nothing needs a
				// redraw here.
				case PropertyIds.SelectTypeDay:
					this.ResetSelectionStrategyDay();
					break;
				case PropertyIds.SelectTypeActivity:
					this.ResetSelectionStrategyActivity();
					break;
				// A visible active day only needs a repaint. Otherwise the view scrolls to it. The
				// date is then remembered for the next CalendarInfo attach.
				case PropertyIds.ActiveDay:
					DayUIElement e = FindDayUIElement(CalendarInfo.ActiveDay.Date);
					if (e != null)
						element.DirtyChildElements(true);
					else
						ScrollDayIntoView(CalendarInfo.ActiveDay.Date);
					this.previousActiveDay = CalendarInfo.ActiveDay.Date;
					break;
				case PropertyIds.MaxSelectedDays:
				case PropertyIds.Appearances:
					this.ControlUIElement.DirtyChildElements();
					break;
				case PropertyIds.MonthsOfYear:
				case PropertyIds.WeeksOfYear:
					this.ControlUIElement.DirtyChildElements();
					break;
				default:
					this.ControlUIElement.DirtyChildElements();
					break;

			}
		}

		#endregion OnCalendarInfoChanged

		#region OnCalendarInfoAttach

		/// <summary>
		/// Called when a new CalendarInfo object is attached to the UltraWeekView object.
		/// </summary>
		/// <param name="newInfo"></param>
		/// <param name="oldInfo"></param>
		protected override void OnCalendarInfoAttach(UltraCalendarInfo newInfo, UltraCalendarInfo oldInfo)
		{
			// When the new CalendarInfo has a different active day than the last one seen, show
			// the week holding it before the base class attaches.
			DateTime dt = this.previousActiveDay;
			if ( dt != newInfo.ActiveDay.Date )
			{
				this.VisibleWeek = newInfo.GetWeek( newInfo.ActiveDay.Date );
			}

			base.OnCalendarInfoAttach (newInfo, oldInfo);
		}
		#endregion OnCalendarInfoAttach

		#region DirtyControlChildElements

		/// <summary>
		/// Invalidates element that need to be recalculated and redrawn.
		/// </summary>
		/// <param name="invalidate"></param>
		protected override void DirtyControlChildElements( bool invalidate )
		{
			this.mainElement.DirtyChildElements(invalidate);
		}
		#endregion DirtyControlChildElements

		#region GetFirstVisibleDateInWeekFromDate

		/// <summary>
		/// Returns the DateTime representation of the first visible day in a week based upon the date passed in.
		/// </summary>
		/// <param name="date"></param>
		/// <returns></returns>
		protected override System.DateTime GetFirstVisibleDateInWeekFromDate( System.DateTime date )
		{			
			// A first visible day of Saturday or Sunday is replaced by the next visible day after
			// Sunday.
			DayOfWeek  firstDayOfWeek = this.CalendarInfo.DaysOfWeek.GetFirstVisibleDay();
			if ( firstDayOfWeek.DayOfTheWeek == DayOfWeekEnum.Saturday || firstDayOfWeek.DayOfTheWeek == DayOfWeekEnum.Sunday ) 
				firstDayOfWeek = this.CalendarInfo.DaysOfWeek.GetNextVisibleDay( DayOfWeekEnum.Sunday ) ;

			TimeSpan oneDay = new TimeSpan( 1, 0, 0, 0, 0 );
			// Walk back at most 6 days to the weekday that starts the shown week. If no day in
			// those seven matches, the date comes back 7 days earlier than it went in.
			for ( int i=0; i<7;i++)
			{
				if ( date.DayOfWeek == (System.DayOfWeek)firstDayOfWeek.DayOfTheWeek ) 
					break;
				//make sure you subtract a day
				date = date.Subtract( oneDay );	
				continue;
			}

			return date;	
		}
		#endregion GetFirstVisibleDateInWeekFromDate

		#region IsScrollDateWithinRange

		/// <summary>
		/// Compares the date passed in to see if it is outside the scrollable range of the control.
		/// </summary>
		/// <param name="date"></param>
		/// <param name="backward"></param>
		/// <returns></returns>
		protected override bool IsScrollDateWithinRange(DateTime date, bool backward)
		{
			// Backward: the week holding date may not start before the week holding MinDate.
			if ( backward )
			{
				DateTime visDate = this.GetFirstVisibleDateInWeekFromDate( date );

				if ( visDate < this.GetFirstVisibleDateInWeekFromDate( this.CalendarInfo.MinDate ) )
					return false;
				else
					return true;
			}
			else
			{
				// Forward: the week after date is tested, so scrolling stops when the following
				// week would start after the week holding MaxDate.
				DateTime visDate = this.GetFirstVisibleDateInWeekFromDate( date );
				visDate = visDate.AddDays( 7 );

				if ( visDate > this.GetFirstVisibleDateInWeekFromDate( this.CalendarInfo.MaxDate ) )
					return false;
				else
					return true;
			}
		}
		#endregion IsScrollDateWithinRange

		#region GetUIElementFromAppointment

		/// <summary>
		/// Returns the uielement representation associated with the appointment passed in.
		/// </summary>
		/// <param name="appointment"></param>
		/// <returns></returns>
		protected override UIElement GetUIElementFromAppointment( Appointment appointment )
		{
			WeekAreaUIElement element = (WeekAreaUIElement)this.ControlUIElement.GetDescendant( typeof(WeekAreaUIElement) );
			if ( element == null )
				return null;

			// Only direct children of each day are searched, so activities nested deeper are not
			// found.
			foreach ( UIElement e in element.ChildElements )
			{
				if ( e is DayUIElement )
				{
					DayUIElement dayElement = (DayUIElement)e;
					foreach ( UIElement elem in dayElement.ChildElements )
					{
						if ( elem is MonthViewSingle.MultiDayAppointmentUIElement )
						{
							MonthViewSingle.MultiDayAppointmentUIElement app = (MonthViewSingle.MultiDayAppointmentUIElement)elem;
							if ( app.Appointment == appointment )
								return elem;
						}

						if ( elem is MonthViewSingle.SingleDayAppointmentUIElement )
						{
							MonthViewSingle.SingleDayAppointmentUIElement app = (MonthViewSingle.SingleDayAppointmentUIElement)elem;
							if ( app.Appointment == appointment )
								return elem;
						}
					}
				}
			}
			return null;
		}
		#endregion GetUIElementFromAppointment

		#region GetUIElementFromHoliday

		/// <summary>
		/// Returns the uielement representation associated with the holiday passed in.
		/// </summary>
		/// <param name="holiday"></param>
		/// <returns></returns>
		protected override UIElement GetUIElementFromHoliday( Holiday holiday )
		{
			WeekAreaUIElement element = (WeekAreaUIElement)this.ControlUIElement.GetDescendant( typeof(WeekAreaUIElement) );
			if ( element == null )
				return null;

			foreach ( UIElement e in element.ChildElements )
			{
				if ( e is DayUIElement )
				{
					DayUIElement dayElement = (DayUIElement)e;
					foreach ( UIElement elem in dayElement.ChildElements )
					{
						if ( elem is MonthViewSingle.MultiDayHolidayUIElement )
						{
							MonthViewSingle.MultiDayHolidayUIElement app = (MonthViewSingle.MultiDayHolidayUIElement)elem;
							if ( app.Holiday == holiday )
								return elem;
						}

						if ( elem is MonthViewSingle.SingleDayHolidayUIElement )
						{
							MonthViewSingle.SingleDayHolidayUIElement app = (MonthViewSingle.SingleDayHolidayUIElement)elem;
							if ( app.Holiday == holiday )
								return elem;
						}
					}
				}
			}
			return null;
		}
		#endregion GetUIElementFromHoliday

		#region GetUIElementFromNote

		/// <summary>
		/// Returns the uielement representation associated with the note passed in.
		/// </summary>
		/// <param name="note"></param>
		/// <returns></returns>
		protected override UIElement GetUIElementFromNote( Note note )
		{
			WeekAreaUIElement element = (WeekAreaUIElement)this.ControlUIElement.GetDescendant( typeof(WeekAreaUIElement) );
			if ( element == null )
				return null;

			foreach ( UIElement e in element.ChildElements )
			{
				if ( e is DayUIElement )
				{
					DayUIElement dayElement = (DayUIElement)e;
					foreach ( UIElement elem in dayElement.ChildElements )
					{
						if ( elem is MonthViewSingle.NoteUIElement )
						{
							MonthViewSingle.NoteUIElement n = (MonthViewSingle.NoteUIElement)elem;
							if ( n.Note == note )
								return elem;
						}
					}
				}
			}
			return null;
		}
		#endregion GetUIElementFromNote

		#region InitializeScrollbar

		/// <summary>
		/// Called by the UI element when it is time to initialize the scrollbar. 
		/// </summary>
		protected override void InitializeScrollbar()
		{
			this.scrollBar.SmallChange = this.ScrollChangeSmall;
			this.scrollBar.LargeChange = this.ScrollChangeLarge;
			// The scrollbar covers 53 positions, 0 to 52, one week each. The middle position 26 is
			// anchored to firstScrollDate.
			this.scrollBar.Maximum = 52;
			this.scrollBar.Minimum = 0;
			this.scrollBar.Value = (scrollBar.Maximum - scrollBar.Minimum)/2;
			this.lastScrollValue = this.scrollBar.Value;

			//if it's the first initialization, the middle of the scroll range represents the first visible date
			if ( scrollDate.Year == 1 && scrollDate.Month == 1 && scrollDate.Day == 1 )
			{
				this.firstScrollDate = this.GetFirstVisibleDayAsDateTime();
				this.scrollDate = this.firstScrollDate;
			}
		}
		#endregion InitializeScrollbar

		#region GetAppointmentTimeFromPoint

		/// <summary>
		/// Returns the uielement representation that is at the given point.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		protected override UIElement GetAppointmentTimeFromPoint( int x, int y)
		{
			Point point = new Point( x,y );

			UIElement elem = this.ControlUIElement.ElementFromPoint( point );

			if ( elem != null )
			{
				UIElement parent = elem.Parent;
				while ( parent != null )
				{
					// Walks up from the element hit to the nearest appointment time element. The
					// element itself is not tested, only its parents.
					if ( parent is MonthViewSingle.SingleDayAppointmentTimeRangeUIElement || parent is MonthViewSingle.MultiDayAppointmentTimeUIElement )
						return parent;
					else
						parent = parent.Parent;
				}
			}
			return null;

		}
		#endregion GetAppointmentTimeFromPoint

		#region ScrollControl

		/// <summary>
		/// Actually does the scrolling.
		/// </summary>
		/// <param name="numberOfWeeks"></param>
		/// <param name="backward"></param>
		/// <param name="scrollEventType"></param>
		/// <param name="fireEvents"></param>
		protected internal override void ScrollControl(int numberOfWeeks, bool backward, ScrollEventType scrollEventType, bool fireEvents)
		{
			// Leave edit mode before anything moves, so the editor is never left over an element
			// that belongs to the previous week. Detach(true) keeps the edited text.
			if (this.IsInEditMode)
				this.EditControl.Detach(true);

			// The new week is worked out from the first visible day, not from the thumb. Example:
			// first visible day Mon 3 Jun and numberOfWeeks 2 forward gives Mon 17 Jun.
			DateTime dt = this.GetFirstVisibleDayAsDateTime();
			// Keep the thumb value as it was before this scroll. It is stored in lastScrollValue
			// below so OnScrollValueChanged can put the thumb back if the scroll is canceled.
			int saveVal = this.scrollBar.Value;
			int iNumberDays = numberOfWeeks * 7;

			DateTime requestDate;
			if ( backward == false )
				requestDate = dt.AddDays( iNumberDays );
			else
				requestDate = dt.Subtract( TimeSpan.FromDays(iNumberDays) );

			// A request that would show any day outside MinDate..MaxDate is refused before
			// BeforeScroll is raised. The flag makes the next value change restore the thumb.
			Week requestWeek = this.CalendarInfo.GetWeek( requestDate );
			if ( !this.IsWeekInAllowableRange( requestWeek ) )
			{
				this.scrollActionCanceled = true;
				return;
			}

			// User scrolls raise BeforeScroll and may be canceled. The thumb moves by the number
			// of weeks but is clamped to Minimum..Maximum, since the scrollbar covers only 52
			// weeks around firstScrollDate.
			if ( fireEvents )
			{
				if ( backward == false )
				{
					BeforeScrollEventArgs e = new BeforeScrollEventArgs(this, scrollEventType);
					this.OnBeforeScroll(e);
					if ( e.Cancel ) return;
					// A date at or before the earliest date the thumb can show pins the thumb to
					// Minimum.
					if ( requestDate <= GetEarliestThumbDate() )
						this.scrollBar.Value = this.scrollBar.Minimum;
					else
					{
						if ( this.scrollBar.Value + numberOfWeeks <= this.scrollBar.Maximum )
							this.scrollBar.Value = this.scrollBar.Value + numberOfWeeks;
						else this.scrollBar.Value = this.scrollBar.Maximum;
					}
				}
				else
				{
					BeforeScrollEventArgs e = new BeforeScrollEventArgs(this, scrollEventType);
					this.OnBeforeScroll(e);
					if ( e.Cancel ) return;
					// A date at or after the latest date the thumb can show pins the thumb to
					// Maximum.
					if ( requestDate >= GetLatestThumbDate() )
						this.scrollBar.Value = this.scrollBar.Maximum;
					else
					{
						if ( this.scrollBar.Value - numberOfWeeks >= this.scrollBar.Minimum )
							this.scrollBar.Value = this.scrollBar.Value - numberOfWeeks;
						else this.scrollBar.Value = this.scrollBar.Minimum;
					}
				}
			}
			else //scrolling without firing events means it came from a programmatic call to the control rather than the user actually scrolling the control
			{
				if ( backward == false )
				{
					if ( requestDate <= GetEarliestThumbDate() )
						this.scrollBar.Value = this.scrollBar.Minimum;
					else
					{
						if ( this.scrollBar.Value + numberOfWeeks <= this.scrollBar.Maximum )
							this.scrollBar.Value = this.scrollBar.Value + numberOfWeeks;
						else this.scrollBar.Value = this.scrollBar.Maximum;
					}
				}
				else
				{
					if ( requestDate >= GetLatestThumbDate() )
						this.scrollBar.Value = this.scrollBar.Maximum;
					else
					{
						if ( this.scrollBar.Value - numberOfWeeks >= this.scrollBar.Minimum )
							this.scrollBar.Value = this.scrollBar.Value - numberOfWeeks;
						else this.scrollBar.Value = this.scrollBar.Minimum;
					}
				}
			}


			// This is the value to restore if a following value change is marked as canceled.
			this.lastScrollValue = saveVal;
			//perform the scroll.
			//change the VisibleWeek.

			requestWeek = this.CalendarInfo.GetWeek( requestDate );
			// Checked again because the same week must still lie in range when the view is
			// changed. VisibleWeek throws for a week outside MinDate..MaxDate.
			if ( this.IsWeekInAllowableRange( requestWeek ) )
				this.VisibleWeek = requestWeek;
			//mark the appropriate dirty.
			((UIElement)this.ControlUIElement).DirtyChildElements(true);


			// AfterScroll is raised only on the path that raised BeforeScroll, so the two events
			// stay paired.
			if ( fireEvents )
			{
				AfterScrollEventArgs e = new AfterScrollEventArgs(this, scrollEventType);
				this.OnAfterScroll(e);
			}
		}
		#endregion ScrollControl

		#region OnScrollValueChanged

		/// <summary>
		/// Display the date in the scrollbar tip thing. Used to fire the ScrollToValue event, but we don't do that anymore because 
		/// it usually doesn't work anyway. 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		protected override void OnScrollValueChanged(object sender,EventArgs args)
		{
			// A canceled scroll arrives here as an ordinary value change. Put the thumb back and
			// clear the flag, so the next change is handled normally.
			if ( scrollActionCanceled )
			{
				scrollBar.Value = lastScrollValue;
				scrollActionCanceled = false;
				return;
			}

			//determine the date associated with the current scroll position.
			DateTime date = this.firstScrollDate;
			// The thumb middle stands for firstScrollDate and each step is one week. Example:
			// Maximum 52 and Minimum 0 give mid 26, so Value 30 shows firstScrollDate plus 28 days
			// and Value 24 shows it minus 14.
			int mid = (scrollBar.Maximum - scrollBar.Minimum) /2;		
			int diff = Math.Abs(scrollBar.Value - mid);
			if ( scrollBar.Value > mid )
			{
				date = date.AddDays( diff * 7 );
			}
			else if ( scrollBar.Value < mid )
			{
				date = date.Subtract( TimeSpan.FromDays( diff * 7 ) );
			}
				
			// CultureInfo.CurrentCulture was returning null in our screensavers.
			try
			{
				// "d" is the short date pattern of the current culture. The plain ToString
				// fallback keeps the tip filled if formatting throws.
				this.scrollTip.ToolTipText = date.ToString( "d" );
			}
			catch
			{
				this.scrollTip.ToolTipText = date.ToString();
			}

		}
		#endregion OnScrollValueChanged

		#region OnInternalScroll

		/// <summary>
		/// Called when the scrollbar object fires its Scroll event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		protected override void OnInternalScroll(object sender,ScrollEventArgs args)
		{
			//change the scrolleventargs over to our event.
			switch ( args.Type )
			{
				// Every thumb and step type raises BeforeScroll here, before any scrolling.
				// EndScroll is excluded, so releasing the mouse alone never asks for permission.
				case ScrollEventType.SmallDecrement:
				case ScrollEventType.SmallIncrement:
				case ScrollEventType.LargeDecrement:
				case ScrollEventType.LargeIncrement:
				case ScrollEventType.ThumbPosition:
				case ScrollEventType.ThumbTrack:
				case ScrollEventType.First:
				case ScrollEventType.Last:
					BeforeScrollEventArgs e = new BeforeScrollEventArgs(this, args.Type);
					this.OnBeforeScroll(e);
					if ( e.Cancel )
					{
						this.scrollActionCanceled = true;
						return;
					}
					else
						this.scrollActionCanceled = false; 
					break;
			}

			// amt is in weeks and backward gives the direction. Both feed ScrollControl for the
			// step and First/Last types further down.
			int amt = 0;
			bool backward = false;
			
			
			switch( args.Type )
			{
				case ScrollEventType.First:
					amt = (scrollBar.Value - scrollBar.Minimum);
					backward = true;
					break;
				case ScrollEventType.Last:
					amt = (scrollBar.Maximum - scrollBar.Value);
					backward = false;
					break;
				case ScrollEventType.SmallIncrement:
					amt = ScrollChangeSmall;
					backward = false;
					break;
				case ScrollEventType.SmallDecrement:
					amt = ScrollChangeSmall;
					backward = true;
					break;
				case ScrollEventType.LargeDecrement:
					amt = ScrollChangeLarge;
					backward = true;
					break;
				case ScrollEventType.LargeIncrement:
					amt = ScrollChangeLarge;
					backward = false;
					break;
				// Releasing the thumb maps its position back to a date with the same week-per-step
				// rule used for the tip.
				case ScrollEventType.ThumbPosition: //when the user releases the mouse button.
					DateTime date = this.firstScrollDate;
					int mid = (scrollBar.Maximum - scrollBar.Minimum) /2;		
					int diff = Math.Abs(scrollBar.Value - mid);
					if ( scrollBar.Value > mid )
					{
						date = date.AddDays( diff * 7 );
					}
					else if ( scrollBar.Value < mid )
					{
						date = date.Subtract( TimeSpan.FromDays( diff * 7 ) );
					}
					// A date inside MinDate..MaxDate is shown directly. Otherwise the nearest
					// whole week that fits in range is shown and the thumb is moved onto it.
					if ( date >= this.CalendarInfo.MinDate && date <= this.CalendarInfo.MaxDate )
					{
						this.VisibleWeek = this.CalendarInfo.GetWeek( date );
						this.DirtyControlChildElements(true);
					}
					else
					{
						//The user moved the thumb out of the min/max range, so show the nearest week that is in range
						//and move the thumb back into range.
						System.DateTime newDate = DateTime.Today;

						// Go back 7 days from MaxDate so the whole shown week ends on or before
						// MaxDate.
						if ( date > this.CalendarInfo.MaxDate )
						{
							TimeSpan sevenDays = new TimeSpan(7,0,0,0,0);
							newDate = this.GetFirstVisibleDateInWeekFromDate( this.CalendarInfo.MaxDate.Subtract( sevenDays ) );
						}
						// Go forward 7 days from MinDate so the shown week starts on or after
						// MinDate.
						if ( date < this.CalendarInfo.MinDate )
						{
							newDate = this.GetFirstVisibleDateInWeekFromDate( this.CalendarInfo.MinDate.AddDays( 7 ) );
						}



						Week newWeek = this.CalendarInfo.GetWeek( newDate );
						if ( this.IsWeekInAllowableRange( newWeek ) )
						{
							this.VisibleWeek = newWeek;
							this.SetThumbPositionFromDate( newDate );
						}
						// The event's NewValue is set to the thumb value just applied, so the
						// scrollbar does not move the thumb back to the out-of-range spot it was
						// dragged to.
						args.NewValue = this.scrollBar.Value; //prevents the scroll event from being cancelled if you have 1998 and 2012 and go to 2000 and then way down to 1920.. 
						this.ControlUIElement.DirtyChildElements();
							
					}
					break;
				// While the thumb is dragged, only the tip changes. The view itself changes on
				// ThumbPosition.
				case ScrollEventType.ThumbTrack: //while the user is dragging it around
					DateTime d = this.firstScrollDate;
					int mdl = (scrollBar.Maximum - scrollBar.Minimum) /2;		
					int dfz = Math.Abs(scrollBar.Value - mdl);
					if ( scrollBar.Value > mdl )
					{
						d = d.AddDays( dfz * 7 );
					}
					else if ( scrollBar.Value < mdl )
					{
						d = d.Subtract( TimeSpan.FromDays( dfz * 7 ) );
					}
					
					this.scrollTip.ToolTipText = d.ToString( "d" );
					
					Point curPos = Cursor.Position;
					// Move the tip 100 pixels left of the cursor when there is room, so it is not
					// drawn under the pointer.
					if ( curPos.X > 100 ) 
						curPos.X = curPos.X - 100;

					
					this.scrollTip.BackColor = System.Drawing.SystemColors.Info;
					// Dates outside MinDate..MaxDate are shown in gray text, as a hint that
					// releasing there will snap back into range.
					if ( d < this.CalendarInfo.MinDate || d > this.CalendarInfo.MaxDate )
					{
						this.scrollTip.ForeColor = System.Drawing.SystemColors.GrayText;
					}
					else
					{
						this.scrollTip.ForeColor = System.Drawing.SystemColors.InfoText;
					}
					
					// The tip is shown only once, at the start of a drag. Later ThumbTrack events
					// only update its text and colors.
					if ( this.isDraggingScrollThumb == false )
						this.scrollTip.Show( curPos );
					this.isDraggingScrollThumb = true;

					break;
				case ScrollEventType.EndScroll:
					// Only a drag showed the tip, so only a drag hides it.
					if ( this.isDraggingScrollThumb == true ) //only appropriate if the user is dragging.
					{
						this.scrollTip.Hide();
						this.isDraggingScrollThumb = false;
					}
					break;
			}

			// First and Last work out the distance to the earliest or latest allowed first day,
			// then scroll programmatically, because BeforeScroll was already raised above.
			switch( args.Type )
			{
				case ScrollEventType.First:
				case ScrollEventType.Last:
				{
					DateTime currFirst = this.GetFirstVisibleDayAsDateTime();
					DateTime destFirst = new DateTime();
					TimeSpan _7daysSpan = new TimeSpan();

					if ( args.Type == ScrollEventType.First )
					{
						destFirst = this.GetEarliestThumbDate();
						if ( destFirst < this.CalendarInfo.MinDate )
							destFirst = this.CalendarInfo.MinDate;
						destFirst = this.GetFirstVisibleDateInWeekFromDate( destFirst );
						_7daysSpan = currFirst.Subtract( destFirst );
					}
					if ( args.Type == ScrollEventType.Last )
					{
						destFirst = this.GetLatestThumbDate();
						if ( destFirst > this.CalendarInfo.MaxDate )
							destFirst = this.CalendarInfo.MaxDate;
						destFirst = this.GetFirstVisibleDateInWeekFromDate( destFirst );
						_7daysSpan = destFirst.Subtract( currFirst );
					}

					// The span is turned into whole weeks, minus one, so the last week shown still
					// fits. Example: 70 days gives 10 weeks and a scroll of 9.
					amt = _7daysSpan.Days / 7 - 1;
					this.ScrollControl(amt,backward, args.Type, false);
				}
					break;
				case ScrollEventType.SmallDecrement:
				case ScrollEventType.SmallIncrement:
				case ScrollEventType.LargeDecrement:
				case ScrollEventType.LargeIncrement:
					this.ScrollControl(amt,backward, args.Type, false);
					break;
			}

			// AfterScroll is not raised for EndScroll or for a canceled scroll. In those cases the
			// flag is reset and NewValue is set to the current thumb, so the scrollbar keeps it.
			if ( this.scrollActionCanceled == false && args.Type != ScrollEventType.EndScroll )
			{
				AfterScrollEventArgs e = new AfterScrollEventArgs(this, args.Type);
				this.OnAfterScroll(e);
			}
			else
			{
				this.scrollActionCanceled = false;
				
				//return the value back to its former glory or you'll get the cancel dialog on scrollready
				args.NewValue = this.scrollBar.Value;
			}
		}
		#endregion OnInternalScroll

		#region Internal Stuff

		#region GetResolvedBorderStyle

		internal UIElementBorderStyle GetResolvedBorderStyle()
		{
			// Default on the control border means Inset, on days Solid, and on day headers
			// RaisedSoft.
			if ( this.borderStyleValue == UIElementBorderStyle.Default )
				return UIElementBorderStyle.Inset;
			return this.borderStyleValue;
		}
		#endregion GetResolvedBorderStyle

		#region GetResolvedBorderStyleDay

		internal UIElementBorderStyle GetResolvedBorderStyleDay()
		{
			if ( this.borderStyleDayValue == UIElementBorderStyle.Default )
				return UIElementBorderStyle.Solid;
			return this.borderStyleDayValue;
		}
		#endregion GetResolvedBorderStyleDay

		#region GetEffectiveFirstVisibleDayOfWeek

		/// <summary>
		/// Returns the first visible day of the week, skipping Sunday.
		/// </summary>
		/// <returns></returns>
		internal DayOfWeek GetEffectiveFirstVisibleDayOfWeek()
		{
			// Sunday is never the leading day here. The next visible day is used instead. When no
			// day is visible, null is returned and callers must handle it.
			DayOfWeek firstDayOfWeek = this.CalendarInfo.DaysOfWeek.GetFirstVisibleDay();
			if ( firstDayOfWeek == null )
				return null;

			if ( firstDayOfWeek.DayOfTheWeek == DayOfWeekEnum.Sunday )
				firstDayOfWeek = this.CalendarInfo.DaysOfWeek.GetNextVisibleDay( DayOfWeekEnum.Sunday );

			return firstDayOfWeek;
		}
		#endregion GetEffectiveFirstVisibleDayOfWeek

		#region GetFirstVisibleDayAsDateTime

		/// <summary>
		/// Returns the first visible day in the VisibleWeek property as a DateTime object.
		/// </summary>
		/// <returns></returns>
		internal DateTime GetFirstVisibleDayAsDateTime()
		{
			// VisibleWeek.FirstDate may fall on a hidden or skipped day, so move to the next
			// visible day. Without any visible day, the active date is used.
			DateTime date = this.VisibleWeek.FirstDate;
			DayOfWeek firstDayOfWeek = this.GetEffectiveFirstVisibleDayOfWeek();
			if ( firstDayOfWeek == null )
				return this.CalendarInfo.ActiveDay.Date;

			if ( date.DayOfWeek != (System.DayOfWeek)firstDayOfWeek.DayOfTheWeek )
				date = this.GetNextVisibleDay( date );

			return date;
		}
		#endregion GetFirstVisibleDayAsDateTime

		#region FindDayUIElement

		/// <summary>
		/// Returns the day uielement that displays the given date, or null if the date is not displayed.
		/// </summary>
		/// <param name="date"></param>
		/// <returns></returns>
		internal DayUIElement FindDayUIElement( DateTime date )
		{
			WeekAreaUIElement element = (WeekAreaUIElement)this.ControlUIElement.GetDescendant( typeof(WeekAreaUIElement) );
			if ( element == null )
				return null;

			foreach ( UIElement e in element.ChildElements )
			{
				if ( e is DayUIElement )
				{
					DayUIElement dayElement = (DayUIElement)e;
					// Only year, month and day are compared, so any time part of the argument is
					// ignored.
					if ( date.Year == dayElement.Date.Year && date.Month == dayElement.Date.Month && date.Day == dayElement.Date.Day )
						return dayElement;
				}
			}
			return null;
		}
		#endregion FindDayUIElement

		#region GetDayUIElementFromPoint

		/// <summary>
		/// Returns the day uielement at the given point.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		internal DayUIElement GetDayUIElementFromPoint( int x, int y )
		{
			Point point = new Point( x,y );
			WeekAreaUIElement element = (WeekAreaUIElement)this.ControlUIElement.GetDescendant( typeof(WeekAreaUIElement) );
			if ( element == null )
				return null;

			foreach ( UIElement e in element.ChildElements )
			{
				if ( e is DayUIElement )
				{
					DayUIElement dayElement = (DayUIElement)e;
					// The first day element that contains the point wins. Points in headers or
					// gaps outside every day give null.
					if ( dayElement.PointInElement( point ) )
						return dayElement;
				}
			}
			return null;
		}
		#endregion GetDayUIElementFromPoint

		#region GetSelectableItem

		/// <summary>
		/// Returns the item that the given navigation action moves to.
		/// </summary>
		/// <param name="action"></param>
		/// <param name="controlKeyDown"></param>
		/// <param name="shiftKeyDown"></param>
		/// <returns></returns>
		internal Infragistics.Shared.ISelectableItem GetSelectableItem( UltraWeekViewAction action, bool controlKeyDown, bool shiftKeyDown )
		{
			Day day = null;
			// Keyboard navigation always moves from the active day.
			DateTime date = this.CalendarInfo.ActiveDay.Date;
			WeekAreaUIElement weekArea = (WeekAreaUIElement)this.ControlUIElement.GetDescendant( typeof(WeekAreaUIElement) );
			bool passedCompressedDay;
			DayUIElement dayElement;

			switch ( action )
			{
				case UltraWeekViewAction.NextDay:
					date = this.GetNextVisibleDay( date );
					day = this.CalendarInfo.GetDay( date, true );
					if ( day != null )
						return day;
					break;
				case UltraWeekViewAction.PreviousDay:
					date = this.GetPreviousVisibleDay( date );
					day = this.CalendarInfo.GetDay( date, true );
					if ( day != null )
						return day;
					break;
				case UltraWeekViewAction.DayToTheLeft:
					passedCompressedDay = false;
					dayElement = this.FindDayUIElement( date );
					if ( dayElement != null )
					{
						// In the first column, moving left wraps to the previous week: go back 7
						// days, then walk forward one visible day per row.
						if ( dayElement.Column == 0 )
						{
							date = date.Subtract( new TimeSpan( 7, 0, 0, 0, 0 ) );
							// The compressed weekday is counted as an extra step when the walk
							// lands on it, and then one more visible day is stepped.
							if ( (short)date.DayOfWeek == weekArea.GetCompressedDayOfWeek() )
								passedCompressedDay = true;
							for ( int i = 0; i < weekArea.GetNumberOfRows(); i++ )
							{
								date = this.GetNextVisibleDay( date );
								if ( (short)date.DayOfWeek == weekArea.GetCompressedDayOfWeek() )
									passedCompressedDay = true;
							}
							if ( passedCompressedDay )
								date = this.GetNextVisibleDay( date );
						}
						else
						{
							// In other columns, moving left steps back one visible day per row,
							// because days are laid out down each column.
							if ( (short)date.DayOfWeek == weekArea.GetCompressedDayOfWeek() )
								passedCompressedDay = true;
							for ( int i = 0; i < weekArea.GetNumberOfRows(); i++ )
							{
								date = this.GetPreviousVisibleDay( date );
								if ( (short)date.DayOfWeek == weekArea.GetCompressedDayOfWeek() )
									passedCompressedDay = true;
							}
							if ( passedCompressedDay )
								date = this.GetPreviousVisibleDay( date );
						}
						day = this.CalendarInfo.GetDay( date, true );
						if ( day != null )
							return day;
					}
					break;
				case UltraWeekViewAction.DayToTheRight:
					passedCompressedDay = false;
					dayElement = this.FindDayUIElement( date );
					if ( dayElement != null )
					{
						// In the last column, moving right wraps to the next week by mirroring the
						// first-column case.
						if ( dayElement.Column == weekArea.GetNumberOfColumns() - 1 )
						{
							date = date.AddDays( 7 );
							if ( (short)date.DayOfWeek == weekArea.GetCompressedDayOfWeek() )
								passedCompressedDay = true;
							for ( int i = 0; i < weekArea.GetNumberOfRows(); i++ )
							{
								date = this.GetPreviousVisibleDay( date );
								if ( (short)date.DayOfWeek == weekArea.GetCompressedDayOfWeek() )
									passedCompressedDay = true;
							}
							if ( passedCompressedDay )
								date = this.GetPreviousVisibleDay( date );
						}
						else
						{
							if ( (short)date.DayOfWeek == weekArea.GetCompressedDayOfWeek() )
								passedCompressedDay = true;
							for ( int i = 0; i < weekArea.GetNumberOfRows(); i++ )
							{
								date = this.GetNextVisibleDay( date );
								if ( (short)date.DayOfWeek == weekArea.GetCompressedDayOfWeek() )
									passedCompressedDay = true;
							}
							if ( passedCompressedDay )
								date = this.GetNextVisibleDay( date );
						}
						day = this.CalendarInfo.GetDay( date, true );
						if ( day != null )
							return day;
					}
					break;
				case UltraWeekViewAction.FirstDayInWeek:
					System.DayOfWeek firstDayOfWeek = this.GetFirstVisibleDayAsDateTime().DayOfWeek;
					TimeSpan oneDay = new TimeSpan( 1, 0, 0, 0, 0 );
					// Walks back at most 7 days to the weekday of the first visible day. If the
					// active day already is that weekday, it goes to the same weekday a week
					// earlier.
					for ( int i = 0; i < 7; i++ )
					{
						date = date.Subtract( oneDay );
						if ( date.DayOfWeek == firstDayOfWeek )
							break;
					}
					day = this.CalendarInfo.GetDay( date, true );
					if ( day != null )
						return day;
					break;
				case UltraWeekViewAction.LastDayInWeek:
					System.DayOfWeek lastDayOfWeek = this.GetLastVisibleDayAsDateTime().DayOfWeek;
					// Walks forward at most 7 days to the weekday of the last shown day element.
					for ( int i = 0; i < 7; i++ )
					{
						date = date.AddDays( 1 );
						if ( date.DayOfWeek == lastDayOfWeek )
							break;
					}
					day = this.CalendarInfo.GetDay( date, true );
					if ( day != null )
						return day;
					break;
				// Toggling acts on the active day itself. The selection strategy decides what
				// toggling does.
				case UltraWeekViewAction.ToggleDaySelection:
					return this.CalendarInfo.ActiveDay;
			}
			return null;
		}
		#endregion GetSelectableItem

		#region GetNextVisibleActivity

		/// <summary>
		/// Returns the next (or, with shift, the previous) visible activity relative to the pivot item.
		/// </summary>
		/// <param name="shift"></param>
		/// <returns></returns>
		internal Infragistics.Shared.ISelectableItem GetNextVisibleActivity( bool shift )
		{
			// With a day as pivot, the search starts at the top of that day.
			if ( pivotItem is Day )
			{
				Day day = pivotItem as Day;
				return this.GetNextVisibleActivity( day.Date, shift );
			}

			UIElement element = null;
			if ( pivotItem is Appointment )
			{
				Appointment appointment = pivotItem as Appointment;
				element = this.ControlUIElement.GetDescendant( typeof(MonthViewSingle.MultiDayAppointmentUIElement), appointment );
				if ( element == null )
					element = this.ControlUIElement.GetDescendant( typeof(MonthViewSingle.SingleDayAppointmentUIElement), appointment );
				if ( element != null )
				{
					// Start one pixel above or below the pivot's own element, so the pivot is not
					// found again. Shift searches upward.
					if ( shift )
						return this.GetPreviousVisibleActivity( appointment.StartDateTime, new Point( element.Rect.Left, element.Rect.Top - 1 ) );
					return this.GetNextVisibleActivity( appointment.StartDateTime, new Point( element.Rect.Left, element.Rect.Bottom + 1 ) );
				}
			}
			else if ( pivotItem is Holiday )
			{
				Holiday holiday = pivotItem as Holiday;
				element = this.ControlUIElement.GetDescendant( typeof(MonthViewSingle.MultiDayHolidayUIElement), holiday );
				if ( element == null )
					element = this.ControlUIElement.GetDescendant( typeof(MonthViewSingle.SingleDayHolidayUIElement), holiday );
				if ( element != null )
				{
					if ( shift )
						return this.GetPreviousVisibleActivity( holiday.StartDate, new Point( element.Rect.Left, element.Rect.Top - 1 ) );
					return this.GetNextVisibleActivity( holiday.StartDate, new Point( element.Rect.Left, element.Rect.Bottom + 1 ) );
				}
			}
			else if ( pivotItem is Note )
			{
				Note note = pivotItem as Note;
				element = this.ControlUIElement.GetDescendant( typeof(MonthViewSingle.NoteUIElement), note );
				if ( element != null )
				{
					if ( shift )
						return this.GetPreviousVisibleActivity( note.Date, new Point( element.Rect.Left, element.Rect.Top - 1 ) );
					return this.GetNextVisibleActivity( note.Date, new Point( element.Rect.Left, element.Rect.Bottom + 1 ) );
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the next (or, with shift, the previous) visible activity starting at the given date.
		/// </summary>
		/// <param name="startDate"></param>
		/// <param name="shift"></param>
		/// <returns></returns>
		internal Infragistics.Shared.ISelectableItem GetNextVisibleActivity( DateTime startDate, bool shift )
		{
			DayUIElement dayElement = this.FindDayUIElement( startDate );
			if ( dayElement == null )
				return null;

			Point startPoint = new Point( dayElement.Rect.Left, dayElement.Rect.Top );
			if ( shift )
				return this.GetPreviousVisibleActivity( startDate, startPoint );
			return this.GetNextVisibleActivity( startDate, startPoint );
		}

		/// <summary>
		/// Returns the next visible activity at or after the given date, searching downward from the given point on the start date.
		/// </summary>
		/// <param name="startDate"></param>
		/// <param name="startPoint"></param>
		/// <returns></returns>
		internal Infragistics.Shared.ISelectableItem GetNextVisibleActivity( DateTime startDate, Point startPoint )
		{
			DateTime date = RemoveTime( startDate );
			DateTime lastDate = RemoveTime( this.GetLastVisibleDayAsDateTime() );

			while ( date <= lastDate )
			{
				if ( this.CalendarInfo.DoesDateRangeHaveVisibleActivity( date ) )
				{
					DayUIElement dayElement = this.FindDayUIElement( date );
					if ( dayElement != null )
					{
						// Hit tests run down the horizontal center of the day, one pixel at a
						// time. An activity counts only on the day it starts, so multi-day items
						// are found once.
						int x = dayElement.Rect.Left + dayElement.Rect.Width / 2;
						int startY = dayElement.Rect.Top;
						// Only the start day uses the given point. Later days are scanned from
						// their top edge.
						if ( RemoveTime( startDate ) == RemoveTime( date ) )
							startY = startPoint.Y;

						for ( int y = startY; y < dayElement.Rect.Bottom; y++ )
						{
							Appointment appointment = this.GetAppointmentFromPoint( x, y );
							if ( appointment != null && appointment != pivotItem && RemoveTime( appointment.StartDateTime ) == RemoveTime( dayElement.Date ) )
								return appointment;

							Holiday holiday = this.GetHolidayFromPoint( x, y );
							if ( holiday != null && holiday != pivotItem && RemoveTime( holiday.StartDate ) == RemoveTime( dayElement.Date ) )
								return holiday;

							Note note = this.GetNoteFromPoint( x, y );
							if ( note != null && note != pivotItem && RemoveTime( note.Date ) == RemoveTime( dayElement.Date ) )
								return note;
						}
					}
				}
				// Days that show no activity are skipped without hit testing. The walk ends at the
				// last shown day element.
				date = this.GetNextVisibleDay( date );
				if ( date > lastDate )
					return null;
			}
			return null;
		}
		#endregion GetNextVisibleActivity

		#region GetPreviousVisibleActivity

		/// <summary>
		/// Returns the previous visible activity at or before the given date, searching upward from the given point on the start date.
		/// </summary>
		/// <param name="startDate"></param>
		/// <param name="startPoint"></param>
		/// <returns></returns>
		internal Infragistics.Shared.ISelectableItem GetPreviousVisibleActivity( DateTime startDate, Point startPoint )
		{
			DateTime date = RemoveTime( startDate );
			DateTime firstDate = RemoveTime( this.GetFirstVisibleDayAsDateTime() );

			while ( date >= firstDate )
			{
				if ( this.CalendarInfo.DoesDateRangeHaveVisibleActivity( date ) )
				{
					DayUIElement dayElement = this.FindDayUIElement( date );
					if ( dayElement != null )
					{
						int x = dayElement.Rect.Left + dayElement.Rect.Width / 2;
						// The backward search is the mirror of the forward one. It scans each day
						// from its bottom edge up, and the start day scans from the given point.
						int startY = dayElement.Rect.Bottom;
						if ( RemoveTime( startDate ) == RemoveTime( date ) )
							startY = startPoint.Y;

						for ( int y = startY; y > dayElement.Rect.Top; y-- )
						{
							Appointment appointment = this.GetAppointmentFromPoint( x, y );
							if ( appointment != null && appointment != pivotItem && RemoveTime( appointment.StartDateTime ) == RemoveTime( dayElement.Date ) )
								return appointment;

							Holiday holiday = this.GetHolidayFromPoint( x, y );
							if ( holiday != null && holiday != pivotItem && RemoveTime( holiday.StartDate ) == RemoveTime( dayElement.Date ) )
								return holiday;

							Note note = this.GetNoteFromPoint( x, y );
							if ( note != null && note != pivotItem && RemoveTime( note.Date ) == RemoveTime( dayElement.Date ) )
								return note;
						}
					}
				}
				// Stops once the walk goes before the first visible day.
				date = this.GetPreviousVisibleDay( date );
				if ( date < firstDate )
					return null;
			}
			return null;
		}
		#endregion GetPreviousVisibleActivity

		#region internal ResolveWeekAppearance

		/// <summary>
		/// Returns the AppearanceData object representing the week given.
		/// </summary>
		/// <param name="week"></param>
		/// <param name="appData"></param>
		/// <param name="requestedProps"></param>
		internal protected virtual void ResolveWeekAppearance( Week week, ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			// Week appearance is keyed by week number and year number.
			this.CalendarLook.ResolveWeekAppearance( week.WeekNumber, week.Year.YearNumber, ref appData, ref requestedProps );
		}
		#endregion internal ResolveWeekAppearance

		
		#region SetThumpPositionFromDate

		/// <summary>
		/// Adjusts the internal scrollbar control to reflect the given date in its thumb in terms of its relativity to the 
		/// firstScrollDate.
		/// </summary>
		/// <param name="firstVisibleDate"></param>
		private void SetThumbPositionFromDate( System.DateTime firstVisibleDate )
		{
			// Whole weeks between the given day and the anchor move the thumb that many steps from
			// the middle, clamped to the ends. Example: 21 days later gives 26 + 3 = 29. A zero or
			// sub-week difference leaves the thumb where it is.
			TimeSpan ts = firstVisibleDate.Subtract( this.firstScrollDate );
			//the number of years between early and late implies the range on the thumb position
			int mid = (scrollBar.Maximum - scrollBar.Minimum) /2;			
			// Integer division drops any remainder, so 10 days counts as 1 week.
			int scrollWeeks = ts.Days / 7; //no remainder
			if ( ts.Days > 0 ){
				scrollBar.Value = Math.Min(mid+scrollWeeks, scrollBar.Maximum);
			}
			else if ( ts.Days < 0 ){
				scrollBar.Value = Math.Max(mid+scrollWeeks,scrollBar.Minimum);
			}
		}
		#endregion SetThumpPositionFromDate

		#region IsWeekInAllowableRange

		private bool IsWeekInAllowableRange( Week week )
		{
			// A week is allowed only when all of its days lie inside MinDate..MaxDate. A partly
			// covered week at either end is rejected.
			if ( week.FirstDate < this.CalendarInfo.MinDate )
				return false;
			if ( week.LastDate > this.CalendarInfo.MaxDate )
				return false;
			return true;
		}
		#endregion IsWeekInAllowableRange

		#region GetAppointmentUIElementFromPoint

		/// <summary>
		/// Returns the uielement representation at the given point that is an appointment's uielement.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		private UIElement GetAppointmentUIElementFromPoint(int x, int y)
		{
			Point point = new Point( x,y );
			UIElement elem = this.ControlUIElement.ElementFromPoint(point);
			if ( elem == null ) 
				return null;

			// The element hit may be a child such as text or an image, so the parents are searched
			// until an appointment element is found.
			if ( elem is MonthViewSingle.SingleDayAppointmentUIElement || elem is MonthViewSingle.MultiDayAppointmentUIElement )
				return elem;

			UIElement parent = elem.Parent;
			while ( parent != null )
			{
				if ( parent is MonthViewSingle.SingleDayAppointmentUIElement || parent is MonthViewSingle.MultiDayAppointmentUIElement )
					return parent;
				else
					parent = parent.Parent;
			}
			return null;
		}
		#endregion GetAppointmentUIElementFromPoint

		#region GetHolidayUIElementFromPoint

		/// <summary>
		/// Returns the uielement representation at the given point that is a holiday's uielement.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		private UIElement GetHolidayUIElementFromPoint( int x, int y )
		{
			Point point = new Point( x,y );
			UIElement elem = this.ControlUIElement.ElementFromPoint(point);
			if ( elem == null ) 
				return null;

			if ( elem is MonthViewSingle.SingleDayHolidayUIElement || elem is MonthViewSingle.MultiDayHolidayUIElement )
				return elem;

			UIElement parent = elem.Parent;
			while ( parent != null )
			{
				if ( parent is MonthViewSingle.SingleDayHolidayUIElement || parent is MonthViewSingle.MultiDayHolidayUIElement )
					return parent;
				else
					parent = parent.Parent;
			}
			return null;
		}
		#endregion GetHolidayUIElementFromPoint

		#region GetNoteUIElementFromPoint

		/// <summary>
		/// Returns the uielement representation at the given point that is a note's uielement.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		private UIElement GetNoteUIElementFromPoint( int x, int y )
		{
			Point point = new Point( x,y );
			UIElement elem = this.ControlUIElement.ElementFromPoint(point);
			if ( elem == null ) 
				return null;

			if ( elem is MonthViewSingle.NoteUIElement  )
				return elem;

			UIElement parent = elem.Parent;
			while ( parent != null )
			{
				if ( parent is MonthViewSingle.NoteUIElement )
					return parent;
				else
					parent = parent.Parent;
			}
			return null;
		}
		#endregion GetNoteUIElementFromPoint

		#endregion Internal Stuff

		#region GetLastVisibleDayAsDateTime

		/// <summary>
		/// Returns the last visible day in the VisibleWeek property as a DateTime object.
		/// </summary>
		/// <returns></returns>
		private DateTime GetLastVisibleDayAsDateTime()
		{
			// The last shown day is the last DayUIElement child of the week area. Today is
			// returned before the element tree exists, and the first visible day when it holds no
			// day elements.
			WeekAreaUIElement element = (WeekAreaUIElement)this.ControlUIElement.GetDescendant( typeof(WeekAreaUIElement) );
			if ( element == null ) 
				return System.DateTime.Today;

			DayUIElement dayElement = null;
			for ( int i = element.ChildElements.Count - 1; i >= 0; i--  )
			{
				if ( element.ChildElements[i] is DayUIElement )
				{
					dayElement = (DayUIElement)element.ChildElements[i];
					return dayElement.Date;
				}
			}
			return GetFirstVisibleDayAsDateTime();
		}
		#endregion GetLastVisibleDayAsDateTime

		#region Public Properties

		#region VisibleWeek

		/// <summary>
		/// Gets/sets the Week object that is the current default scrolling location of the control.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Week VisibleWeek 
		{
			get
			{
				// The week is computed lazily from the active day and cached until VisibleWeek is
				// set.
				if ( this.week == null )
				{
					//if firstdayofweek is sunday and activeday is sunday, the vis week should be the previous week.
					if ( this.CalendarInfo.ActiveDay != null && this.CalendarInfo.ActiveDay.DayOfWeek.DayOfTheWeek == DayOfWeekEnum.Sunday &&
						this.CalendarInfo.FirstDayOfWeekResolved == DayOfWeekEnum.Sunday )
					{
						DateTime dt = this.CalendarInfo.ActiveDay.Date;
						dt = dt.AddDays(-7);
						this.week = this.CalendarInfo.GetWeek( dt );
					}
					else
					{
						this.week = this.CalendarInfo.GetWeek( this.CalendarInfo.ActiveDay.Date );
					}
				}
				return this.week;
			}
			set
			{
				if ( this.week != value )
				{
					// Throws rather than clamps. Scroll code checks IsWeekInAllowableRange first
					// so this is not hit during normal scrolling.
					if ( !this.IsWeekInAllowableRange( value ) )
						throw new ArgumentOutOfRangeException(Shared.SR.GetString("LE_ArgumentOutOfRangeException_107")); 

					this.week = value;
					this.DirtyControlChildElements(true);
				}
			}	
		}
		#endregion VisibleWeek

		#region BorderStyleDayHeader

		/// <summary>
		/// Gets/sets the border style associated with the visual location that displays the Day name such as 'Sunday'.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraWeekView_P_BorderStyleDayHeader")]
		public UIElementBorderStyle BorderStyleDayHeader 
		{
			get
			{
				return this.borderStyleDayHeader;
			}
			set
			{
				// Only defined enum values are accepted. A cast integer outside the enum throws.
				if (!Enum.IsDefined(typeof(UIElementBorderStyle), value))
				{
					throw new System.ArgumentOutOfRangeException(Shared.SR.GetString("LE_ArgumentOutOfRangeException_108"));
				}

				this.borderStyleDayHeader = value;				
				DirtyControlChildElements( true );
			}
		}
		#endregion BorderStyleDayHeader

		#region ScrollChangeLarge

		/// <summary>
		/// Gets/sets the number of Weeks to go forward or backward when using the LargeChange feature or scrolling by Pages.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraWeekView_P_ScrollChangeLarge")]
		public override int ScrollChangeLarge 
		{
			get
			{
				return scrollChangeLarge;
			}
			set
			{
				// Zero or negative page sizes are rejected. The scrollbar is updated at once, so
				// it must already exist when this is set.
				if ( value < 1 )
					throw new ArgumentOutOfRangeException( Shared.SR.GetString("LE_ArgumentOutOfRangeException_109") );

				this.scrollChangeLarge = value;
				this.scrollBar.LargeChange = this.scrollChangeLarge;
			}
		}
		#endregion ScrollChangeLarge

		#region KeyActionMappings

		/// <summary>
		/// Used to represent the key mappings for the UltraWeekView Object.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Infragistics.Win.UltraWinSchedule.WeekView.KeyActionMappings KeyActionMappings
		{
			get
			{
				// The mappings are created on first use and kept for the life of the control.
				if ( this.keyActionMappings == null )
					this.keyActionMappings = new KeyActionMappings();
				return keyActionMappings;
			}
		}
		#endregion KeyActionMappings

		#region FirstVisibleDay

		/// <summary>
		/// Returns the first visible day in the display.
		/// </summary>
		[Browsable(false)]
		public override Day FirstVisibleDay
		{
			get
			{
				System.DateTime date = this.GetFirstVisibleDayAsDateTime();				
				// The Day is fetched or created for the first visible date.
				return this.CalendarInfo.GetDay( date, true );
			}
		}
		#endregion FirstVisibleDay

		#region UIElement
		/// <summary>
		/// Returns the UIElement member that resides at the very top of the UIElement tree.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_UltraWeekView_P_UIElement")]
		public new UltraWeekViewUIElement UIElement
		{
			get
			{
				return (UltraWeekViewUIElement)this.ControlUIElement;
			}
		}
		#endregion UIElement

		#region DisplayRectangle
		/// <summary>
		/// Returns the display rectangle of the control. Includes area of the control that contains day objects.
		/// </summary>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_UltraWeekView_P_DisplayRectangle")]
		public override Rectangle DisplayRectangle
		{
			get
			{
				// Before the week area exists, an empty rectangle is returned.
				WeekAreaUIElement element = this.ControlUIElement.GetDescendant(typeof(WeekAreaUIElement)) as WeekAreaUIElement;
				if ( element == null ) 
					return new Rectangle(0,0,0,0);
				return element.Rect;
			}
		}
		#endregion DisplayRectangle

		#endregion Public Properties

		#region Serialization

		/// <summary>
		/// Returns true if properties of an object have values are different from their defaults. Used internally by serialization engines to determine if the property requires serialization.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeBorderStyleDayHeader()
		{
			// Only a non-Default header border style is written by the designer.
			return (this.borderStyleDayHeader != UIElementBorderStyle.Default );
		}

		/// <summary>
		/// Returns true if properties of an object have values are different from their defaults. Used internally by serialization engines to determine if the property requires serialization.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeScrollChangeLarge()
		{
			return( this.scrollChangeLarge != this.defaultScrollChangeLarge );
		}
		#endregion Serialization

		#region Reset functions

		/// <summary>
		/// Resets to the control's theme defined/utility default value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetBorderStyleDayHeader()
		{
			// Reset returns to Default, which resolves to RaisedSoft in
			// GetResolvedBorderStyleDayHeader.
			this.borderStyleDayHeader = UIElementBorderStyle.Default;
			this.mainElement.DirtyChildElements();
		}
		#endregion Reset functions

		#region internal ResolveBordertStyle

		internal UIElementBorderStyle GetResolvedBorderStyleDayHeader()
		{
			if ( this.borderStyleDayHeader == UIElementBorderStyle.Default )
				return UIElementBorderStyle.RaisedSoft;
			return this.borderStyleDayHeader;
		}
		#endregion internal ResolveBordertStyle

		#region Public Functions

		#region ResolveDayAppearance

		/// <summary>
		/// Returns the AppearanceData object representing the day.
		/// </summary>
		/// <param name="date"></param>
		/// <param name="appData"></param>
		/// <param name="requestedProps"></param>
		internal protected override void ResolveDayAppearance(System.DateTime date, ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			if ( this.CalendarLook != null )
			{
				// These are fallback values. Merge fills only the properties the look and week
				// appearance left unset.
				AppearanceData resolvedAppData = new AppearanceData();

				resolvedAppData.BorderColor = System.Drawing.SystemColors.ControlText;
				resolvedAppData.BorderAlpha = Alpha.Opaque;
			
				resolvedAppData.TextHAlign = HAlign.Center;		//per Design standards.
				resolvedAppData.TextVAlign = VAlign.Middle;	
				resolvedAppData.ImageHAlign = HAlign.Left;			
				resolvedAppData.ImageVAlign = VAlign.Middle;

				// Day appearance is resolved before week appearance, so values set for the day
				// take precedence.
				this.CalendarLook.ResolveDayAppearance( date, ref appData, ref requestedProps, false, this.IsDayActive(date), false, false, this.CalendarInfo, false );
				Week week = this.CalendarInfo.GetWeek( date );
				this.CalendarLook.ResolveWeekAppearance(week.WeekNumber,week.Year.YearNumber, ref appData, ref requestedProps,false);

				AppearanceData.Merge( ref appData, ref resolvedAppData, ref requestedProps );
			}

			// Each remaining default is set only when it was requested and nothing set it, and the
			// flag is then cleared so later resolvers skip it.
			if (    ((requestedProps & AppearancePropFlags.BackColor) != 0) && !appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				appData.BackColor = System.Drawing.SystemColors.Window;		
				requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
			}

			if (    ((requestedProps & AppearancePropFlags.ForeColor) != 0) && !appData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				appData.ForeColor = System.Drawing.SystemColors.ControlText;	
				requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
			}

			if (    ((requestedProps & AppearancePropFlags.BorderColor) != 0) && !appData.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
			{
				appData.BorderColor = System.Drawing.SystemColors.WindowText;	
				requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
			}

			if (    ((requestedProps & AppearancePropFlags.BorderAlpha) != 0) && !appData.HasPropertyBeenSet( AppearancePropFlags.BorderAlpha ) )
			{
				appData.BorderAlpha = Alpha.Opaque;	
				requestedProps = requestedProps & ~AppearancePropFlags.BorderAlpha;
			}

			if (    ((requestedProps & AppearancePropFlags.TextHAlign) != 0) && !appData.HasPropertyBeenSet(
				AppearancePropFlags.TextHAlign ) )
			{
				appData.TextHAlign = HAlign.Center;		//per Design standards.
				requestedProps = requestedProps & ~AppearancePropFlags.TextHAlign;
			}

			if (    ((requestedProps & AppearancePropFlags.TextVAlign) != 0) && !appData.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
			{
				appData.TextVAlign = VAlign.Middle;		//per Design standards.
				requestedProps = requestedProps & ~AppearancePropFlags.TextVAlign;
			}
			this.ResolveRemainingFontSettings( ref appData, ref requestedProps );

			// Image, cursor and per-side border colors are marked as resolved with no value, so
			// day elements do not take them from elsewhere.
			requestedProps = requestedProps & ~ (AppearancePropFlags.Image|AppearancePropFlags.Cursor
				|AppearancePropFlags.BorderColorBottom
				|AppearancePropFlags.BorderColorLeft
				|AppearancePropFlags.BorderColorRight
				|AppearancePropFlags.BorderColorTop);
		}
		#endregion ResolveDayAppearance

		#region ResolveSelectedDayAppearance
		
		/// <summary>
		/// Returns the AppearanceData object representing the day that is selected.
		/// </summary>
		/// <param name="date"></param>
		/// <param name="appData"></param>
		/// <param name="requestedProps"></param>
		internal protected override void ResolveSelectedDayAppearance(System.DateTime date, ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			if ( this.CalendarLook != null )
				this.CalendarLook.ResolveDayAppearance( date, ref appData, ref requestedProps, true, this.IsDayActive(date), false,false, this.CalendarInfo);
		}
		#endregion ResolveSelectedDayAppearance

		#region ResolveDayHeaderAppearance
	
		/// <summary>
		/// Returns the AppearanceData object representing the day header.
		/// </summary>
		/// <param name="date"></param>
		/// <param name="appData"></param>
		/// <param name="requestedProps"></param>
		/// <returns></returns>
		internal protected override void ResolveDayHeaderAppearance( System.DateTime date, ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			if ( this.CalendarLook != null )
			{
				AppearanceData resolvedAppData = new AppearanceData();

				resolvedAppData.BorderColor = System.Drawing.SystemColors.ControlText;
				resolvedAppData.BorderAlpha = Alpha.Opaque;
			
				resolvedAppData.TextHAlign = HAlign.Center;		//per Design standards.
				resolvedAppData.TextVAlign = VAlign.Middle;	
				resolvedAppData.ImageHAlign = HAlign.Left;			
				resolvedAppData.ImageVAlign = VAlign.Middle;

				this.CalendarLook.ResolveDayHeaderAppearance( date, ref appData, ref requestedProps, false, this.IsDayActive(date), false, this.CalendarInfo, false );
				Week week = this.CalendarInfo.GetWeek( date );
				this.CalendarLook.ResolveWeekAppearance(week.WeekNumber,week.Year.YearNumber, ref appData, ref requestedProps,false);
			
				//no time aspect here.
				AppearanceData.Merge( ref appData, ref resolvedAppData, ref requestedProps );
			}

			if (    ((requestedProps & AppearancePropFlags.BackColor) != 0) && !appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				appData.BackColor = System.Drawing.SystemColors.Window;		
				requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
			}

			if (    ((requestedProps & AppearancePropFlags.ForeColor) != 0) && !appData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				appData.ForeColor = System.Drawing.SystemColors.ControlText;	
				requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
			}

			if (    ((requestedProps & AppearancePropFlags.BorderColor) != 0) && !appData.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
			{
				appData.BorderColor = System.Drawing.SystemColors.WindowText;	
				requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
			}

			if (    ((requestedProps & AppearancePropFlags.BorderAlpha) != 0) && !appData.HasPropertyBeenSet( AppearancePropFlags.BorderAlpha ) )
			{
				appData.BorderAlpha = Alpha.Opaque;	
				requestedProps = requestedProps & ~AppearancePropFlags.BorderAlpha;
			}

			if (    ((requestedProps & AppearancePropFlags.TextHAlign) != 0) && !appData.HasPropertyBeenSet(
				AppearancePropFlags.TextHAlign ) )
			{
				appData.TextHAlign = HAlign.Center;		//per Design standards.
				requestedProps = requestedProps & ~AppearancePropFlags.TextHAlign;
			}

			if (    ((requestedProps & AppearancePropFlags.TextVAlign) != 0) && !appData.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
			{
				appData.TextVAlign = VAlign.Middle;		//per Design standards.
				requestedProps = requestedProps & ~AppearancePropFlags.TextVAlign;
			}
			this.ResolveRemainingFontSettings( ref appData, ref requestedProps );
		}
		#endregion ResolveDayHeaderAppearance

		#region ResolveSelectedDayHeaderAppearance
		
		/// <summary>
		/// Returns the AppearanceData object representing the selected day header
		/// </summary>
		/// <param name="date"></param>
		/// <param name="appData"></param>
		/// <param name="requestedProps"></param>
		/// <returns></returns>
		internal protected override void ResolveSelectedDayHeaderAppearance( System.DateTime date, ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			// Selected headers skip week appearance and also fill in image alignment defaults.
			if ( this.CalendarLook != null )
				this.CalendarLook.ResolveDayHeaderAppearance( date, ref appData, ref requestedProps, true, this.IsDayActive(date), false, this.CalendarInfo, false );
			if (    ((requestedProps & AppearancePropFlags.BackColor) != 0) && !appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				appData.BackColor = System.Drawing.SystemColors.Window;		
				requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
			}

			if (    ((requestedProps & AppearancePropFlags.ForeColor) != 0) && !appData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				appData.ForeColor = System.Drawing.SystemColors.ControlText;	
				requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
			}

			if (    ((requestedProps & AppearancePropFlags.BorderColor) != 0) && !appData.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
			{
				appData.BorderColor = System.Drawing.SystemColors.WindowText;	
				requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
			}

			if (    ((requestedProps & AppearancePropFlags.BorderAlpha) != 0) && !appData.HasPropertyBeenSet( AppearancePropFlags.BorderAlpha ) )
			{
				appData.BorderAlpha = Alpha.Opaque;	
				requestedProps = requestedProps & ~AppearancePropFlags.BorderAlpha;
			}

			if (    ((requestedProps & AppearancePropFlags.TextHAlign) != 0) && !appData.HasPropertyBeenSet(
				AppearancePropFlags.TextHAlign ) )
			{
				appData.TextHAlign = HAlign.Center;		//per Design standards.
				requestedProps = requestedProps & ~AppearancePropFlags.TextHAlign;
			}

			if (    ((requestedProps & AppearancePropFlags.TextVAlign) != 0) && !appData.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
			{
				appData.TextVAlign = VAlign.Middle;		//per Design standards.
				requestedProps = requestedProps & ~AppearancePropFlags.TextVAlign;
			}

			if (    ((requestedProps & AppearancePropFlags.ImageHAlign) != 0) && !appData.HasPropertyBeenSet(
				AppearancePropFlags.ImageHAlign ) )
			{
				appData.ImageHAlign = HAlign.Left;		//per Design standards.
				requestedProps = requestedProps & ~AppearancePropFlags.ImageHAlign;
			}

			if (    ((requestedProps & AppearancePropFlags.ImageVAlign) != 0) && !appData.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) )
			{
				appData.ImageVAlign = VAlign.Middle;		//per Design standards.
				requestedProps = requestedProps & ~AppearancePropFlags.ImageVAlign;
			}

		}
		#endregion ResolveSelectedDayHeaderAppearance

		#region GetDayFromPoint

		/// <summary>
		/// Returns the Day object at the given point.
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		public Day GetDayFromPoint(System.Drawing.Point point)
		{
			return GetDayFromPoint(  point.X, point.Y );
		}

		/// <summary>
		/// Returns the Day object at the given point.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		public override Day GetDayFromPoint(int x, int y)
		{
			DayUIElement uiElement = this.GetDayUIElementFromPoint(x, y);
			if ( uiElement != null )
				return uiElement.Day;
			else return null;
		}
		#endregion GetDayFromPoint

		#region GetAppointmentFromPoint

		/// <summary>
		/// Returns the Appointment object at the given point.
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		public Appointment GetAppointmentFromPoint(System.Drawing.Point point )
		{
			return GetAppointmentFromPoint(  point.X, point.Y );
		}

		/// <summary>
		/// Returns the Appointment object at the given point.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		public override Appointment GetAppointmentFromPoint(int x, int y)
		{
			UIElement element = this.GetAppointmentUIElementFromPoint(x, y);
			if ( element != null )
			{
				if ( element is MonthViewSingle.SingleDayAppointmentUIElement )
				{
					MonthViewSingle.SingleDayAppointmentUIElement e = (MonthViewSingle.SingleDayAppointmentUIElement)element;
					return e.Appointment;
				}
				else if ( element is MonthViewSingle.MultiDayAppointmentUIElement )
				{
					MonthViewSingle.MultiDayAppointmentUIElement e = (MonthViewSingle.MultiDayAppointmentUIElement)element;
					return e.Appointment;
				}
			}
			return null;
		}
		#endregion GetAppointmentFromPoint

		#region GetHolidayFromPoint

		/// <summary>
		/// Returns the Holiday object at the given point.
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		public Holiday GetHolidayFromPoint(System.Drawing.Point point )
		{
			return GetHolidayFromPoint(  point.X, point.Y );
		}

		/// <summary>
		/// Returns the Holiday object at the given point.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		public override Holiday GetHolidayFromPoint(int x, int y)
		{
			UIElement element = this.GetHolidayUIElementFromPoint(x, y);
			if ( element != null )
			{
				if ( element is MonthViewSingle.SingleDayHolidayUIElement )
				{
					MonthViewSingle.SingleDayHolidayUIElement e = (MonthViewSingle.SingleDayHolidayUIElement)element;
					return e.Holiday;
				}
				else if ( element is MonthViewSingle.MultiDayHolidayUIElement )
				{
					MonthViewSingle.MultiDayHolidayUIElement e = (MonthViewSingle.MultiDayHolidayUIElement)element;
					return e.Holiday;
				}
			}
			return null;
		}
		#endregion GetHolidayFromPoint

		#region GetNoteFromPoint

		/// <summary>
		/// Returns the Note object at the given point.
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		public Note GetNoteFromPoint( System.Drawing.Point point )
		{
			return GetNoteFromPoint( point.X, point.Y );
		}

		/// <summary>
		/// Returns the Note object at the given point.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		public override Note GetNoteFromPoint(int x, int y)
		{
			UIElement element = this.GetNoteUIElementFromPoint(x, y);
			if ( element != null && element is MonthViewSingle.NoteUIElement )
			{
				MonthViewSingle.NoteUIElement e = (MonthViewSingle.NoteUIElement)element;
				return e.Note;
			}
			return null;
		}
		#endregion GetNoteFromPoint

		#region ScrollDayIntoView

		//our scroll position is set in units of one week that have a specific Sunday date marking their location in time.
		public void ScrollDayIntoView(System.DateTime date)
		{
			//first see if the day is already visible in our visible week. if so return our visible week.
			if ( (date >= this.VisibleWeek.FirstDate)  &&  (date <= this.VisibleWeek.LastDate) )
			{
				return;
			}

			//at this point we need to get a date that is in range.
			//The first visible day is the first date of the week, capped at MinDate.
			//The last visible day is that date + 7, with an Eventual cap at the MaxDate.
			if ( date < this.CalendarInfo.MinDate || date > this.CalendarInfo.MaxDate )
				return;

			// Find the weekday that starts the shown week on or before the date, then scroll by
			// whole weeks from the current first visible day.
			DayOfWeek firstDayOfWeek = this.GetEffectiveFirstVisibleDayOfWeek();
			System.DateTime firstVisibleDate = date;
			TimeSpan oneDay = new TimeSpan( 1, 0, 0, 0, 0 );
			for ( int i=0; i<7;i++)
			{
				if ( firstVisibleDate.DayOfWeek == (System.DayOfWeek)firstDayOfWeek.DayOfTheWeek ) 
					break;
				//make sure you subtract a day
				firstVisibleDate = firstVisibleDate.Subtract( oneDay );	
				continue;
			}

			if ( firstVisibleDate > this.GetFirstVisibleDayAsDateTime() )
			{
				TimeSpan ds = firstVisibleDate.Subtract( this.GetFirstVisibleDayAsDateTime() );
				// The distance is converted to whole weeks. Example: 14 days gives a scroll of 2
				// weeks forward.
				int amt = ds.Days / 7;
				// Passed as a user ThumbPosition scroll with events, so BeforeScroll can still
				// cancel it.
				this.ScrollControl(amt,false, ScrollEventType.ThumbPosition, true);				
			}
			else if ( firstVisibleDate < this.GetFirstVisibleDayAsDateTime() )
			{
				TimeSpan ds = this.GetFirstVisibleDayAsDateTime().Subtract( firstVisibleDate );
				int amt = ds.Days / 7;
				this.ScrollControl(amt,true, ScrollEventType.ThumbPosition, true);
			}
			WeekAreaUIElement element = (WeekAreaUIElement)this.ControlUIElement.GetDescendant( typeof(WeekAreaUIElement) );
			if ( element != null )
				element.DirtyChildElements(true);
		}

		#endregion ScrollDayIntoView

		#region GetDayOfWeekFromPoint

		/// <summary>
		/// Returns the DayOfWeek associated with the point passed in.
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		public DayOfWeek GetDayOfWeekFromPoint( System.Drawing.Point point )
		{
			return this.GetDayOfWeekFromPoint( point.X, point.Y );
		}

		/// <summary>
		/// Returns the DayOfWeek associated with the point passed in.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		public override DayOfWeek GetDayOfWeekFromPoint(int x, int y)
		{
			DayUIElement uiElement = this.GetDayUIElementFromPoint(x, y);
			if ( uiElement != null )
			{
				// DayOfWeekEnum is cast straight from System.DayOfWeek, so both enums must use the
				// same numbers for each weekday.
				DayOfWeekEnum dayOfWeekEnum = (DayOfWeekEnum)uiElement.Date.DayOfWeek;
				return this.CalendarInfo.DaysOfWeek[dayOfWeekEnum];
			}
			return null;
		}
		#endregion GetDayOfWeekFromPoint

		#region GetWeekFromPoint

		/// <summary>
		/// Returns the Week associated with the point passed in.
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		public Week GetWeekFromPoint( System.Drawing.Point point )
		{
			return this.GetWeekFromPoint( point.X, point.Y );
		}

		/// <summary>
		/// Returns the Week associated with the point passed in.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		public override Week GetWeekFromPoint(int x, int y)
		{
			Point point = new Point( x,y );
			// Any point inside the control maps to the single visible week, and points outside
			// give null.
			if ( this.ControlUIElement.PointInElement( point ) )
				return this.VisibleWeek;
			return null;
		}

		#endregion GetWeekFromPoint

		#endregion Public Functions

		#region CurrentState

		/// <summary>
		/// Returns the UltraWeekViewState object representing the current state of the UltraWeekView object.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public UltraWeekViewState CurrentState 
		{
			get
			{
				// Each flag is tested against KeyActionMappings. Flags are combined, not
				// exclusive.
				UltraWeekViewState state = 0;
				
				if ( this.CalendarInfo.ActiveDay != null )
					state |= UltraWeekViewState.ActiveDay;
				if ( this.IsInEditMode )
					state |= UltraWeekViewState.IsEditing;
				if ( pivotItem is Day )
					state |= UltraWeekViewState.PivotItemIsDay;
				else
				{
					if ( pivotItem is Day == false && pivotItem != null )
						state |= UltraWeekViewState.PivotItemExists;
				}
				// These two flags let mappings scroll when the active day sits on the first or
				// last shown day.
				if ( RemoveTime( this.GetFirstVisibleDayAsDateTime() ) == RemoveTime( this.CalendarInfo.ActiveDay.Date ) )
					state |= UltraWeekViewState.FirstVisibleDayIsActive;
                
				if ( RemoveTime( this.GetLastVisibleDayAsDateTime() ) == RemoveTime( this.CalendarInfo.ActiveDay.Date ) )
					state |= UltraWeekViewState.LastVisibleDayIsActive;


				if ( pivotItem is Day )
				{
					Day day = (Day)pivotItem;
					DayUIElement element = this.FindDayUIElement( day.Date );
					if ( element != null )
					{
						// Half-height days, like a compressed weekday, report whether they fill
						// the top or bottom half of their row.
						if ( element.Position == DaySizeAndPositionInfo.TopHalfOfRow )
							state |= UltraWeekViewState.TopHalfOfRow;
						if ( element.Position == DaySizeAndPositionInfo.BottomHalfOfRow )
							state |= UltraWeekViewState.BottomHalfOfRow;
					}
				}
				if ( this.CalendarInfo.SelectedAppointments.Count > 0 )
				{
					state |= UltraWeekViewState.HasSelectedAppointments;
				}
				if ( this.CalendarInfo.SelectedAppointments.Count==0 &&
					this.CalendarInfo.SelectedHolidays.Count==0 &&
					this.CalendarInfo.SelectedNotes.Count==0 )
				{
					state |= UltraWeekViewState.NoSelectedActivities;
				}

				if ( this.AutoAppointmentDialog )
					state |= UltraWeekViewState.AutoAppointment;

				// Locked notes and locked appointments both set the same locked flag.
				if ( pivotItem is Appointment && ((Appointment)pivotItem).Locked )
					state |= UltraWeekViewState.LockedAppointmentActivity;
				if ( pivotItem is Note && ((Note)pivotItem).Locked )
					state |= UltraWeekViewState.LockedAppointmentActivity;

				return state;
			}
		}
		#endregion CurrentState
		
		#region internal PerformKeyAction
		/// <summary>
		/// Convenience method called by internal structures to perform an action based upon the key passed in.
		/// </summary>
		/// <param name="actionCode"></param>
		/// <param name="shiftKeyDown"></param>
		/// <param name="ctlKeyDown"></param>
		/// <returns></returns>
		protected internal virtual bool PerformKeyAction( System.Enum actionCode, bool shiftKeyDown, bool ctlKeyDown )
		{
			if ( (UltraWeekViewAction)actionCode==UltraWeekViewAction.ExitEditModeAndSaveChanges)
			{
				// In a multiline editor, this key is left to the editor, so it can add a new line
				// instead of saving.
				if ( this.EditControl.Multiline )	//on a multiline edit control, handled/pass it on to the edit control.
					return false;
			}
			// The action must be allowed for the current state and also succeed. PerformAction
			// checks the mapping again.
			return (this.KeyActionMappings.IsActionAllowed( (System.Enum)(UltraWeekViewAction)actionCode, (long)this.CurrentState ) && PerformAction( (UltraWeekViewAction)actionCode, shiftKeyDown, ctlKeyDown ) );
		}
		#endregion internal PerformKeyAction

		#region PerformAction
		/// <summary>
		/// Called to perform an action based upon the action code passed in.
		/// </summary>
		/// <param name="actionCode"></param>
		/// <param name="shift"></param>
		/// <param name="control"></param>
		/// <returns></returns>
		public virtual bool PerformAction( UltraWeekViewAction actionCode, bool shift, bool control)
		{
			Infragistics.Shared.ISelectableItem selectable = null;

			if ( this.KeyActionMappings.IsActionAllowed( actionCode, (long)this.CurrentState ) )
			{
				switch( actionCode )
				{
					// These day moves are handled by the default case, which moves the selection.
					case UltraWeekViewAction.NextDay:
					case UltraWeekViewAction.PreviousDay:
					case UltraWeekViewAction.DayToTheLeft:
					case UltraWeekViewAction.DayToTheRight:
						goto default;
					case UltraWeekViewAction.ScrollDownByLargeChange:
						this.ScrollControl(this.ScrollChangeLarge,false,System.Windows.Forms.ScrollEventType.LargeIncrement,true);
						return true;
					case UltraWeekViewAction.ScrollUpByLargeChange:
						this.ScrollControl(this.ScrollChangeLarge,true,System.Windows.Forms.ScrollEventType.LargeDecrement,true);
						return true;
					case UltraWeekViewAction.NextActivityByTab:
						selectable = this.GetNextVisibleActivity( false );
						// The old activity is unselected before the new one is selected, so
						// tabbing moves a single selection rather than adding to it.
						if ( pivotItem is Appointment || pivotItem is Note || pivotItem is Holiday )
						{
							if ( pivotItem.IsSelected == true )
							{
								this.GetSelectionManager().UnselectItem( pivotItem, false );
							}
						}
						// With nothing after the pivot, the search starts again from the first
						// visible day, so Tab wraps around the week.
						if ( selectable == null )
							selectable = GetNextVisibleActivity( GetFirstVisibleDayAsDateTime(), false );
						if ( selectable != null )
						{
							this.GetSelectionManager().SelectItem( selectable, true );
							this.GetSelectionManager().SetPivotItem( selectable, false );
									
							// Holidays are selected but never edited. Locked notes and
							// appointments are selected but get no editor.
							if ( !(selectable is Holiday ) )
							{
								Note n = selectable as Note;
								if ( n != null && n.Locked )
								{
									n.Selected = true;
									return true;
								}
								Appointment app = selectable as Appointment;
								if ( app != null && app.Locked )
								{
									app.Selected = true;
									return true;
								}
								this.EditActivity( selectable );
							}
							else
								this.EditControl.Detach(true);
						}
						else
							this.EditControl.Detach(true);
						return true;
					case UltraWeekViewAction.PreviousActivityByTab:
						selectable = this.GetNextVisibleActivity( true );
						if ( pivotItem is Appointment || pivotItem is Note || pivotItem is Holiday )
						{
							if ( pivotItem.IsSelected == true )
							{
								this.GetSelectionManager().UnselectItem( pivotItem, false );
							}
						}
						// Shift+Tab wraps the same way, starting again from the last shown day.
						if ( selectable == null )
							selectable = GetNextVisibleActivity( GetLastVisibleDayAsDateTime(), true );
						if ( selectable != null )
						{
							this.GetSelectionManager().SelectItem( selectable, true );
							this.GetSelectionManager().SetPivotItem( selectable, false );
									
							if ( !(selectable is Holiday ) )
							{
								Note n = selectable as Note;
								if ( n != null && n.Locked )
								{
									n.Selected = true;
									return true;
								}
								Appointment app = selectable as Appointment;
								if ( app != null && app.Locked )
								{
									app.Selected = true;
									return true;
								}
								this.EditActivity( selectable );
							}
							else
								this.EditControl.Detach(true);
						}
						else
							this.EditControl.Detach(true);
						return true;
					case UltraWeekViewAction.EnterEditMode:
						// Holidays never enter edit mode.
						if ( pivotItem != null && !(pivotItem is Holiday ) )
							this.EditActivity( pivotItem );
						return true;
					case UltraWeekViewAction.ExitEditModeAndSaveChanges:
						this.EditControl.Detach(true);
						return true;
					case UltraWeekViewAction.ExitEditModeAndCancelChanges:
						this.EditControl.Detach(false);
						return true;
					case UltraWeekViewAction.RemoveSelectedActivities:
						this.RemoveSelectedActivities();
						return true;
					case UltraWeekViewAction.DisplayAppointmentDialog:
						this.DisplayAppointmentDialog();
						return true;
					case UltraWeekViewAction.AddNewAppointment:
						this.AddNewAppointmentForSelectedDays();
						return true;
					default :
						selectable = GetSelectableItem( actionCode, shift, control );
						if ( selectable != null)
						{
							ISelectionStrategy strategy = this.GetSelectionManager().GetSelectionStrategy( selectable );
							if ( strategy != null )
							{
								bool clearSelectedItems = false;
								if ( actionCode == UltraWeekViewAction.ToggleDaySelection )
									clearSelectedItems = true;
								// Selected items are cleared only for a day toggle with Control
								// held.
								if ( control == false )
									clearSelectedItems = false;
								bool retVal = strategy.ProcessKeyBoardItem( selectable, shift, control, clearSelectedItems );
								// A change made by the strategy is painted at once with Update
								// rather than waiting for the next paint.
								if ( retVal )
									this.Update();
								return retVal;
							}
						}
						return false;
				}
			} //end IsActionAllowed

			return false;
		}
		#endregion PerformAction
	}
		#endregion UltraWeekView Class
}
