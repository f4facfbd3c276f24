using System.Collections;
using System;
using System.Drawing;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	#region AllDayEventManager Internal Class

	/// <summary>
	/// Internal class used by UltraDayView to maintain\calculate layout information about the
	/// AllDayEventArea UI Elements.
	/// </summary>
	internal class AllDayEventManager
	{
		// ************************************************************************
		// Private members
		// ************************************************************************
		private UltraDayView dayView;
		/// <summary>
		/// Holds one AllDayEvent per distinct appointment or holiday found across the visible days,
		/// in the order first met, which is ascending day order.
		/// </summary>
		private ArrayList events;
		/// <summary>
		/// One helper per possible visible day, created up front so a day index from VisibleDays
		/// can be used directly as an index here.
		/// </summary>
		private ArrayList visibleDayHelpers;
		private bool dirty = true;
		/// <summary>
		/// Tallest event height placed in each row; a zero entry means the row holds nothing and
		/// adds no height to the area.
		/// </summary>
		private int[] rowHeights = new int[UltraDayView.MAX_ALL_DAY_EVENT_ROWS];

		internal AllDayEventManager( UltraDayView dayView )
		{
			this.dayView = dayView;

			// create helper classes
			this.visibleDayHelpers = new ArrayList( VisibleDaysCollection.MAX_VISIBLE_DAYS );
			for ( int i=0; i<VisibleDaysCollection.MAX_VISIBLE_DAYS; i++ )
			{
				this.visibleDayHelpers.Add( new VisibleDayHelper() );
			}

			this.events = new ArrayList( 10 );

			this.ResetRowHeights();
		}

		// ************************************************************************
		// Public Properties
		// ************************************************************************
		internal int AllDayEventAreaHeight
		{
			get
			{
				if ( this.dayView.UseAsTimeSelectionComboControl )
					return 0;

				// Rebuilding first makes the row heights below match the current visible days and
				// events.
				this.RebuildAllDayEventInfo();
				if ( this.TotalAllDayEventAreaRowsUsed < 1 )
					return UltraDayView.DEFAULT_ALL_DAY_EVENT_AREA_HEIGHT;

				// Example: with padding P and rows of 15 and 18 in use, the height is P + (15 + P)
				// + (18 + P); the result is never less than the default height.
				int height = DayView.AllDayEventAreaUIElement.ALLDAYEVENT_VERTICAL_PADDING; // add initial padding
				foreach ( int rowHeight in this.rowHeights )
				{
					if ( rowHeight > 0 )
					{
						height += rowHeight + DayView.AllDayEventAreaUIElement.ALLDAYEVENT_VERTICAL_PADDING; // add row and row padding
					}
				}

				if ( height < UltraDayView.DEFAULT_ALL_DAY_EVENT_AREA_HEIGHT )
					return UltraDayView.DEFAULT_ALL_DAY_EVENT_AREA_HEIGHT;
				else
					return height;
			}
		}

		// returns a collection AllDayEvent objects that are currently displayed
		// in the all day event area. This reference is ONLY useful for drag painting
		// because the start date can be negative in the case where the drag painting
		// event is cursored farther forward than the current visible day range
		internal ArrayList Events
		{
			get
			{
				this.RebuildAllDayEventInfo();
				return this.events;
			}
		}

		internal bool Dirty
		{
			get
			{
				return this.dirty;
			}
			set
			{
				this.dirty = value;
			}
		}

		/// <summary>
		/// Gives the top offset of targetRow: the leading padding plus each earlier row and its
		/// padding. targetRow must not exceed the row array length.
		/// </summary>
		internal int GetHeightOfPreceedingRows( int targetRow )
		{
			this.RebuildAllDayEventInfo();

			int preceedingRowsHeight = DayView.AllDayEventAreaUIElement.ALLDAYEVENT_VERTICAL_PADDING;
			for ( int i=0; i<targetRow; i++ )
			{	
				preceedingRowsHeight +=
					this.rowHeights[i] +
					DayView.AllDayEventAreaUIElement.ALLDAYEVENT_VERTICAL_PADDING;
			}
			return preceedingRowsHeight;
		}

		internal int GetRowHeight( int row )
		{
			this.RebuildAllDayEventInfo();
			// Throws if row is negative or not below MAX_ALL_DAY_EVENT_ROWS, so callers must not
			// pass the -1 of an unplaced event.
			return this.rowHeights[row];
		}

		private int TotalAllDayEventAreaRowsUsed
		{
			// Returns the highest used row index plus one, or 0 when no day has any row in use.
			get 
			{
				this.RebuildAllDayEventInfo();
				int maxRowUsed = -1;

				foreach( VisibleDayHelper visibleDayHelper in this.visibleDayHelpers )
				{
					for ( int i=0; i<UltraDayView.MAX_ALL_DAY_EVENT_ROWS; i++ )
					{
						if (visibleDayHelper.RowsUsed[i] == true)
						{
							maxRowUsed = Math.Max( i, maxRowUsed );
						}
					}
				}
				// MAX_ALL_DAY_EVENT_ROWS is an index value so
				// we add 1 get the number of rows used
				return maxRowUsed + 1;
			}
		}

		/// <summary>
		/// Does nothing unless Dirty was set; the rows are rebuilt from scratch so no stale
		/// placement survives a change of days or appointments.
		/// </summary>
		private void RebuildAllDayEventInfo()
		{
			if ( !this.dirty )
				return;

			this.events.Clear();
			this.events.Capacity = 10;
			this.ResetAvailableAllDayEventRows();
			this.ResetRowHeights();

			AppointmentsSubsetCollection subset;
			HolidaysSubsetCollection holidaySubset;

			// Days are walked in ascending order, which AddEvent relies on when it extends an
			// event's end day.
			for (int i=0; i < this.dayView.VisibleDays.Count; i++)
			{
				subset = this.dayView.CalendarInfo.GetAppointmentsInRange( 
					UltraCalendarInfo.ForceEarliestTimeOfDay( this.dayView.VisibleDays[i].Date ), 
					UltraCalendarInfo.ForceLatestTimeOfDay( this.dayView.VisibleDays[i].Date ) );

				foreach( Appointment appt in subset )
				{
					if ( appt.Visible && this.dayView.DisplayAppointmentInAllDayEventArea( appt ) )
					{
						this.AddEvent( appt, i );
					}
				}
				// Each subset is disposed as soon as it has been read, before the next day's
				// query.
				subset.Dispose();

				holidaySubset = this.dayView.CalendarInfo.GetHolidaysInRange( 
					UltraCalendarInfo.ForceEarliestTimeOfDay( this.dayView.VisibleDays[i].Date ), 
					UltraCalendarInfo.ForceLatestTimeOfDay( this.dayView.VisibleDays[i].Date ) );

				foreach( Holiday holiday in holidaySubset )
				{
					this.AddEvent( holiday, i );
				}

				holidaySubset.Dispose();
			}

			// now that all the events are loaded, find a row for each
			foreach( AllDayEvent allDayEvent in this.events )
			{
				allDayEvent.Row = this.GetNextAvailableAllDayEventRow( allDayEvent );
			}

			// Area height may have changed, so the scrollbar metrics are reset before the info is
			// marked clean.
			this.dayView.ResetScrollbarMetrics();
			this.dirty = false;
		}

		/// <summary>
		/// An event seen on a later day only moves its EndDay forward, so a multi-day event becomes
		/// a single entry spanning several days.
		/// </summary>
		private void AddEvent( object eventToAdd, int originatingDay )
		{
			// search for duplicates
			foreach( AllDayEvent allDayEvent in this.events )
			{
				// AllDayEvent said the appt is equal,
				if ( allDayEvent.EventReference.Equals( eventToAdd ) )
				{
					// update the end day - (we know the start day is already set to 
					// the correct value since we add the events in ascending day order)
					allDayEvent.EndDay = originatingDay;
					return;
				}
			}

			this.events.Add( new AllDayEvent( eventToAdd, originatingDay ) );
		}

		/// <summary>
		/// First-fit search: takes the lowest row free on every day from StartDay to EndDay and
		/// marks it used on all those days. Returns -1 when every row is taken on some day, and the
		/// event then gets no row.
		/// </summary>
		private int GetNextAvailableAllDayEventRow( AllDayEvent allDayEvent )
		{
			// search for available rows
			for ( int i=0; i<UltraDayView.MAX_ALL_DAY_EVENT_ROWS; i++ )
			{
				bool rowAvailable = true;

				// loop through days that this event is on to see if the current
				// row is available
				for ( int j=allDayEvent.StartDay; j<=allDayEvent.EndDay; j++ )
				{
					// if this row has already been used on a day this event appears
					// on, flag the row as unavailable, and break out of this
					// do-not-care land
					if ( ((VisibleDayHelper)this.visibleDayHelpers[j]).RowsUsed[i] == true )
					{
						rowAvailable = false;
						break;
					}
				}

				// we found a row that is not used on any of the days this event
				// appears on, so flag the row as used and return it
				if ( rowAvailable )
				{
					for ( int j=allDayEvent.StartDay; j<=allDayEvent.EndDay; j++ )
					{
						((VisibleDayHelper)this.visibleDayHelpers[j]).RowsUsed[i] = true;
					}

					this.SetAllDayEventRowHeight( i, allDayEvent );

					return i;
				}
			}
			return -1;
		}

		// This function sets both the height of the row the allDayEvent is placed in and
		// the AllDayEvent height for the aadEvent specified.
		// The row height will be we if the height of the newly placed allDayEvent is greater
		// than the current row value. The heights of the objects in each row must THEREFORE
		// be precalculated, so we can allow graduated display events (ie. being able to see
		// whether an appointment is 1 hour, 1 day, or 1 1/2 days).
		private void SetAllDayEventRowHeight( int row, AllDayEvent allDayEvent )
		{	
			AppearanceData appearance = new AppearanceData();
			// Fixed flag mask passed to the appearance resolution, as it stands.
			AppearancePropFlags appFlags = (AppearancePropFlags)0x2000008L;

			this.dayView.ResolveAllDayEventAppearance( allDayEvent.EventReference, ref appearance, ref appFlags );
			Size size;

			// The font from the resolved appearance is tried first; any failure falls back to the
			// element's default font so a height is still measured.
			try
			{
				// try to create an appearance based off of the resolved appearance...
				Font font = new System.Drawing.Font( 
					appearance.FontData.Name, appearance.FontData.SizeInPoints );
				// measure the text by using a string with characters that go above and below
				// the baseline for the maximum height in the given font.
				size = this.dayView.MeasureString( appearance, font, "Wy" );
				font.Dispose();

			}
			catch
			{
				// but if something goes so that we can't create a font, use a default one...
				// and supply its measurements by default
				Font font = new System.Drawing.Font( 
					DayView.AllDayEventUIElement.FONT_NAME, (float)DayView.AllDayEventUIElement.FONT_SIZE );
				size = this.dayView.MeasureString( appearance, font, "Wy" );
				font.Dispose();
			}

			// pad the height a little to ensure we don't cut bottoms of the letters off
			size.Height += 2;

			allDayEvent.Height = size.Height;

			// A row is as tall as its tallest event, so rows can differ in height.
			if ( size.Height > this.rowHeights[ row ] )
			{
				this.rowHeights[ row ] = size.Height;
			}
		}

		private void ResetAvailableAllDayEventRows()
		{
			foreach( VisibleDayHelper visibleDayHelper in this.visibleDayHelpers )
			{
				for ( int i=0; i<UltraDayView.MAX_ALL_DAY_EVENT_ROWS; i++ )
				{
					visibleDayHelper.RowsUsed[i] = false;
				}
			}
		}

		private void ResetRowHeights()
		{
			for ( int i=0; i<UltraDayView.MAX_ALL_DAY_EVENT_ROWS; i++ )
			{
				this.rowHeights[i] = 0;
			}
		}

	}
	#endregion // AllDayEventManager Internal Class

	#region AllDayEvent Internal Class
	/// <summary>
	/// Helper class that corresponds to an all day event in
	/// the UltraDayView's visible days collection.  This 
	/// helper class keeps track of the appointment in question,
	/// holds a reference to the start day where the appointment spans
	/// the visible days collection, an inclusive end day, and the row
	/// in which the appointment is being displayed.
	/// The row is a real estete issue and is not guaranteed to know which
	/// row the event is on at creation time -- the UltraDayView class
	/// must calculate this based on the currently visible rows
	/// </summary>
	internal class AllDayEvent
	{
		/// <summary>
		/// Holds either an Appointment or a Holiday; StartTime and EndTime throw for any other
		/// type.
		/// </summary>
		private object allDayEvent;
		private int startDay;
		private int endDay;
		private int row;
		private int height;

		internal AllDayEvent( object allDayEvent, int originatingDay )
		{
			this.allDayEvent = allDayEvent;
			this.startDay = originatingDay;
			this.endDay = originatingDay;
			// -1 means no row has been given yet; the manager sets Row once all days are loaded.
			this.row = -1;
		}

		internal int StartDay
		{
			get
			{
				return this.startDay;
			}
			set
			{
				this.startDay = value;
			}
		}

		internal int EndDay
		{
			get
			{
				return this.endDay;
			}
			set
			{
				this.endDay = value;
			}
		}

		internal int Row
		{
			get
			{
				return this.row;
			}
			set
			{
				this.row = value;
			}
		}

		internal int Height
		{
			get
			{
				return this.height;
			}
			set
			{
				this.height = value;
			}
		}

		internal int TotalDays
		{
			get 
			{
				// Both ends are inclusive. Example: StartDay 2 and EndDay 4 give 3 days.
				return this.endDay - this.startDay + 1;
			}
		}

		internal object EventReference
		{
			get
			{
				return this.allDayEvent;
			}
			set
			{
				this.allDayEvent = value;
			}
		}

		internal DateTime StartTime
		{
			get
			{
				if ( this.allDayEvent is Appointment )
				{
					// All-day appointments are widened to whole days; timed appointments keep
					// their exact times.
					if ( ((Appointment)this.allDayEvent).AllDayEvent )
						return UltraCalendarInfo.ForceEarliestTimeOfDay( ((Appointment)this.allDayEvent).StartDateTime );
					else
						return ((Appointment)this.allDayEvent).StartDateTime;
				}
				else if ( this.allDayEvent is Holiday )
					return UltraCalendarInfo.ForceEarliestTimeOfDay( ((Holiday)this.allDayEvent).StartDate );

				else
					throw new InvalidOperationException( SR.GetString("LE_InvalidOperationException_82") );
			}
		}

		internal DateTime EndTime
		{
			get
			{
				if ( this.allDayEvent is Appointment )
				{
					if ( ((Appointment)this.allDayEvent).AllDayEvent )
						return UltraCalendarInfo.ForceLatestTimeOfDay( ((Appointment)this.allDayEvent).EndDateTime );
					else
						return ((Appointment)this.allDayEvent).EndDateTime;
				}
				else if ( this.allDayEvent is Holiday )
					return UltraCalendarInfo.ForceLatestTimeOfDay( ((Holiday)this.allDayEvent).EndDate );

				else
					throw new InvalidOperationException( SR.GetString("LE_InvalidOperationException_82") );
			}
		}

	}
	#endregion AllDayEvent Internal Class

	#region VisibleDayHelper Internal Class
	/// <summary>
	/// Helper class for keeping track of
	/// a particular day in the visible days collection (a column in terms of display).  If we ever
	/// decide to add more information about what's displayed on a given row (besides whether it's
	/// in use) then we can add that information here.
	/// </summary>
	internal class VisibleDayHelper
	{
		/// <summary>
		/// One flag per all-day row, showing whether that row is taken on this day.
		/// </summary>
		internal bool[] RowsUsed = new bool[UltraDayView.MAX_ALL_DAY_EVENT_ROWS];

		internal VisibleDayHelper()
		{
		}
	}
	#endregion VisibleDayHelper Internal Class
}
