using System;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using System.ComponentModel;
using System.Security;
using System.Security.Permissions;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Text;
using Act.Shared.Diagnostics;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// The base class for the UltraScheduleControl and UltraScheduleView classes.
	/// </summary>
	public abstract class UltraScheduleControlBase : UltraControlBase, ISilentTextBoxOwner
	{
		#region Constants

		internal const int VK_F4 = 0x73;
				
		internal const int VK_TAB = 0x09;

		internal const int VK_PRIOR = 0x21;
		internal const int VK_NEXT = 0x22;
		internal const int VK_END = 0x23;
		internal const int VK_HOME = 0x24;
		internal const int VK_UP = 0x26;
		internal const int VK_DOWN = 0x28;
		internal const int VK_ESCAPE = 0x1B;
		internal const int VK_LEFT = 0x25;
		internal const int VK_RIGHT = 0x27;
		internal const int VK_ENTER = 0x0D;

		// win32 messages
		internal const int WM_KEYDOWN = 0x100;
		internal const int WM_KEYUP = 0x101;
		internal const int WM_CHAR = 0x102;

		internal const int WM_LBUTTONDOWN = 0x0201;

		internal const int WM_RBUTTONDOWN = 0x0204;


		#endregion Constants

		#region Member Variables

		private UltraCalendarInfo		calendarInfo			= null;
		private UltraCalendarLook		calendarLook			= null;
		private AppearancesCollection	appearances				= null;

		internal const string			serializeAppearances	= "Appearances";


		private SubObjectPropChangeEventHandler subObjectPropChangeHandler	= null;		
		private EventHandler disposedEventHandler							= null;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new instance of this control.
		/// </summary>
		protected UltraScheduleControlBase()
		{
			
		}
		#endregion Constructor

		#region Events

		/// <summary>
		/// Called when [sub object prop changed].
		/// </summary>
		/// <param name="propChangeInfo">The prop change info.</param>
		protected virtual void OnSubObjectPropChanged( PropChangeInfo propChangeInfo )
		{
			// Changes raised by any appearance in the collection are reported as a single
			// Appearances change; all other sources pass their own property id through.
			if (propChangeInfo.Source == this.appearances)
				this.NotifyPropChange(PropertyIds.Appearances);
			else
				NotifyPropChange(propChangeInfo.PropId);
		}

		/// <summary>
		/// Called when a new CalendarInfo object is about to be attached to the Schedule.
		/// </summary>
		/// <param name="newInfo">The new calendar info object about to be attached to the Schedule</param>
		/// <param name="oldInfo">The old calendar info object about to be detached from the Schedule</param>
		protected virtual void OnCalendarInfoAttach( UltraCalendarInfo newInfo, UltraCalendarInfo oldInfo )
		{		
		}

		/// <summary>
		/// Called when a new UltraCalendarLook object is about to be attached to the Schedule.
		/// </summary>
		/// <param name="newLook">The new calendar look object about to be attached to the Schedule</param>
		/// <param name="oldLook">The old calendar look object about to be detached from the Schedule</param>
		protected virtual void OnCalendarLookAttach( UltraCalendarLook newLook, UltraCalendarLook oldLook )
		{		
		}

		#endregion Events
		
		#region Properties
				#region Serializable

				/// <summary>
				/// Returns or sets a CalendarInfo object to control the context in which dates are displayed.
				/// </summary>
				[ LocalizedCategory("LC_Data")]
				[ TypeConverter( typeof( Infragistics.Win.UltraWinSchedule.CalendarInfoConverter ) ) ]
				[ DefaultValue( null ) ]
				public UltraCalendarInfo CalendarInfo
				{
					get
					{
						// The settings object is created on first read, so this getter never
						// returns null. The attach hook runs with a null old object to mark the
						// first attach.
						if ( this.calendarInfo == null )						
						{
							this.calendarInfo = new UltraCalendarInfo( this );
							this.calendarInfo.Disposed += this.DisposedEventHandler; 
							this.OnCalendarInfoAttach( this.calendarInfo, null );
						}

						return this.calendarInfo;
					}
					set
					{
						// Assigning the same instance again does nothing, so the Disposed handler
						// is never wired twice and the attach hook does not fire twice.
						if ( this.calendarInfo != value )
						{
							UltraCalendarInfo oldCalendarInfo = this.calendarInfo;

							// Unhook the old object before replacing it, so its later disposal
							// cannot clear the new object.
							if ( oldCalendarInfo != null )
								oldCalendarInfo.Disposed -= this.DisposedEventHandler; 							

							this.calendarInfo = value;

							if ( this.calendarInfo != null )
								this.calendarInfo.Disposed += this.DisposedEventHandler; 							

							// The hook runs after the field is updated, so overrides that read
							// CalendarInfo see the new object. That new object may be null.
							this.OnCalendarInfoAttach( this.calendarInfo, oldCalendarInfo );
						}
					}
				}

				/// <summary>
				/// Returns or sets a CalendarLook object to control the appearance of the control.
				/// </summary>
				[ LocalizedCategory("LC_Appearance")]
				[ TypeConverter( typeof( Infragistics.Win.UltraWinSchedule.CalendarLookConverter ) ) ]
				[ DefaultValue( null ) ]
				public UltraCalendarLook CalendarLook
				{
					get
					{
						// The look follows the same lazy-create rule as CalendarInfo: the first
						// read builds a default look, wires its disposal and announces the attach.
						if ( this.calendarLook == null )
						{
							this.calendarLook = new UltraCalendarLook( this );

							if ( this.calendarLook != null )
								this.calendarLook.Disposed += this.DisposedEventHandler;

							this.OnCalendarLookAttach( this.calendarLook, null );
						}

						return this.calendarLook;
					}
					set
					{
						if ( this.calendarLook != value )
						{
							UltraCalendarLook oldCalendarLook = this.calendarLook;

							if ( oldCalendarLook != null )
								oldCalendarLook.Disposed -= this.DisposedEventHandler;

							this.calendarLook = value;

							if ( this.calendarLook != null )
								this.calendarLook.Disposed += this.DisposedEventHandler;

							this.OnCalendarLookAttach( this.calendarLook, oldCalendarLook );
						}
					}
				}

				/// <summary>
				/// Returns the collection of appearance objects.
				/// </summary>
				[ LocalizedDescription("LD_UltraScheduleControlBase_P_Appearances") ]
				[ LocalizedCategory("LC_Appearance") ]
				[ DesignerSerializationVisibility(DesignerSerializationVisibility.Content ) ]
				public AppearancesCollection Appearances
				{
					get
					{
						// The collection is built on first read with no owner. Its change events
						// reach this control only through the handler wired here.
						if ( null== this.appearances )
						{
							this.appearances = new AppearancesCollection( null );
							this.appearances.SubObjectPropChanged	+= this.SubObjectPropChangeHandler;
						}
				
						return this.appearances;
					}
				}

				#endregion Serializable		
		#endregion Properties	
		#region Methods

		#region ShouldSerializeAppearances
		/// <summary>
		/// Returns true if the Appearances collection contains Appearance objects.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeAppearances()
		{
			// Don't call Appearances here because it will create a collection.
			if ( null == this.appearances )
				return false;

			return this.appearances.Count > 0 ? true : false;
		}
		#endregion ShouldSerializeAppearances

		#region ResetAppearances

		/// <summary>
		/// Resets the Appearances collection to its default state by removing all appearances.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public virtual void ResetAppearances()
		{
			// Unhook the handler before dropping the collection, so it no longer calls back into
			// this control. The next read of Appearances builds a new empty collection.
			if ( null != this.appearances )
			{
				this.appearances.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearances = null;
			}
		}

		#endregion ResetAppearances		
		#endregion Methods	
	
		#region Event Handlers

				#region UltraScheduleControlBase

				#region SubObjectPropChangeHandler

		/// <summary>
		/// the event handler for sub object properties.
		/// </summary>
		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				// The delegate is cached so the same instance is used for both += and -=. A fresh
				// delegate each time would still unsubscribe by equality, but this avoids extra
				// allocations.
				if ( null == this.subObjectPropChangeHandler )
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);

				return this.subObjectPropChangeHandler;
			}
		}

				#endregion SubObjectPropChangeHandler				

				#region DisposedEventHandler

		private EventHandler DisposedEventHandler
		{
			get
			{
				if ( null == this.disposedEventHandler )
					this.disposedEventHandler = new EventHandler( this.OnDisposed );

				return this.disposedEventHandler;
			}
		}

		private void OnDisposed(object sender, EventArgs e)
		{
			// When an attached settings or look object is disposed elsewhere, drop the reference
			// and report the detach with a null new object. The next read of the property then
			// builds a fresh default.
			if ( this.calendarLook == sender )
			{
				this.calendarLook.Disposed -= this.DisposedEventHandler; 							
				this.calendarLook = null;
				this.OnCalendarLookAttach( this.calendarLook, sender as UltraCalendarLook );
			}
			else if ( this.calendarInfo == sender )
			{
				this.calendarInfo.Disposed -= this.DisposedEventHandler; 							
				this.calendarInfo = null;
				this.OnCalendarInfoAttach( this.calendarInfo, sender as UltraCalendarInfo );
			}
		}

				#endregion DisposedEventHandler				
				#endregion UltraScheduleControlBase
	
		#endregion Event Handlers
		#region NonPublic Methods

				#region PerformAction

		/// <summary>
		/// Perform the specified UltraScheduleViewAction.
		/// </summary>
		/// <param name="param1">The UltraScheduleViewAction.</param>
		/// <param name="param2">True if you want to perform the action.</param>
		/// <param name="param3">True if you want to call other handlers or false if you don't want to call other handlers.</param>
		/// <returns>True if we want to cancel the action or false if we do not want to cancel the action.</returns>
		protected bool PerformAction( int param1, bool param2, bool param3 )
		{
			// This always returns false, whatever the arguments.
			return false;
		}

				#endregion PerformAction

		internal void OnKeyDownForwarded( KeyEventArgs e )
		{
			this.OnKeyDown( e );
		}

		internal void OnKeyPressForwarded( KeyPressEventArgs e )
		{
			this.OnKeyPress( e );
		}

		internal void OnKeyUpForwarded( KeyEventArgs e )
		{
			this.OnKeyUp( e );
		}

		void ISilentTextBoxOwner.OnKeyDown( KeyEventArgs e ) { this.OnKeyDownForwarded( e ); }

		void ISilentTextBoxOwner.OnKeyPress( KeyPressEventArgs e ) { this.OnKeyPressForwarded( e ); }

		void ISilentTextBoxOwner.OnKeyUp( KeyEventArgs e ) { this.OnKeyUpForwarded( e ); }

		// A key the control takes as input stays with the control; any other goes to dialog processing.
		bool ISilentTextBoxOwner.ShouldProcessDialogKey( Keys keyData ) { return !this.IsInputKey( keyData ); }

		internal void ForwardMouseUp( MouseEventArgs e )
		{
			this.OnMouseUp( e );
		}

		/// <summary>
		/// Every character counts as an input char unless Alt is held, so Alt+key combinations
		/// still reach mnemonic and menu handling.
		/// </summary>
		protected override bool IsInputChar( char charCode )
		{
			if ( ( Control.ModifierKeys & Keys.Alt ) == Keys.Alt )
				return false;

			return true;
		}

		internal void ApplyDayOfWeekDescriptionToFormatString(DateTime date, ref string formatString )
		{
			// A custom day name replaces the culture's day name in the format string. Nothing
			// changes when the format is empty or when the day has no descriptions.
			DayOfWeek dow = this.CalendarInfo.DaysOfWeek[ date.DayOfWeek ];

			if ( dow == null )
				return;

			if ( formatString == null || formatString == string.Empty )
				return;

			if ( ( dow.LongDescription == null || dow.LongDescription.Length == 0 ) &&
				( dow.ShortDescription == null || dow.ShortDescription.Length == 0 ) )
				return;
			
			// "dddd" must be replaced before "ddd". Otherwise the shorter pattern would match
			// inside the longer one, leaving a stray "d". Each name is wrapped in quotes so its
			// letters are not read as format characters.
			if ( dow.LongDescription != null && dow.LongDescription.Length > 0 )
			{
				// format the DayOfWeek description so that we do not interpret the characters in the
				// description as they might be formatting characters
				StringBuilder tempString = new StringBuilder("'");
				tempString.Append( dow.LongDescription );
				tempString.Append( "'" );
                UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("dddd", tempString.ToString(), ref formatString);
			}

			if ( dow.ShortDescription != null && dow.ShortDescription.Length > 0 )
			{
				// format the DayOfWeek description so that we do not interpret the characters in the
				// description as they might be formatting characters
				StringBuilder tempString = new StringBuilder("'");
				tempString.Append( dow.ShortDescription );
				tempString.Append( "'" );
				UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("ddd", tempString.ToString(), ref formatString);
			}
		}

		internal void ApplyMonthOfYearDescriptionToFormatString(DateTime date, ref string formatString )
		{

			// Months are looked up by their 1-based number, as date.Month gives it.
			MonthOfYear moy = this.CalendarInfo.MonthsOfYear[ date.Month ];

			if ( moy == null )
				return;

			if ( formatString == null || formatString.Length == 0 )
				return;

			if ( ( moy.LongDescription == null || moy.LongDescription.Length == 0 ) &&
                ( moy.ShortDescription == null || moy.ShortDescription.Length == 0 ) )
				return;

			// As with days, "MMMM" is replaced before "MMM" so the short pattern cannot eat part
			// of the long one.
			if ( moy.LongDescription != null && moy.LongDescription.Length > 0 )
			{
				// format the MonthOfYear description so that we do not interpret the characters in the
				// description as they may have formatting characters
				StringBuilder tempString = new StringBuilder("'");
				tempString.Append( moy.LongDescription );
				tempString.Append( "'" );
                UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("MMMM", tempString.ToString(), ref formatString);
			}

			if ( moy.ShortDescription != null && moy.ShortDescription.Length > 0 )
			{
				// format the MonthOfYear description so that we do not interpret the characters in the
				// description as they may have formatting characters
				StringBuilder tempString = new StringBuilder("'");
				tempString.Append( moy.ShortDescription );
				tempString.Append( "'" );
				UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("MMM", tempString.ToString(), ref formatString);
			}
		}

		/// <summary>
		/// Trims characters from both ends until each end is d, M, y or a quote. For example,
		/// "(dd/MM)" becomes "dd/MM". A string made only of other characters is trimmed down to
		/// empty.
		/// </summary>
		internal static void StripLiteralsOffEndsOfDateFormatString(ref string val)
		{
			if ( val == null || val.Length == 0 )
				return;

			if ( !val.EndsWith("d") && !val.EndsWith("M") && !val.EndsWith("y")
				&& !val.EndsWith("'") )
			{
				val = val.Substring(0, val.Length - 1); 
				StripLiteralsOffEndsOfDateFormatString(ref val);
			}

			// both the strip of the ending and the beginning must be recursive
			// because if we have 2 literals at the beginning or end, striping off one
			// will not make the other the beginning or end since it will still be
			// there
			if ( val.Length > 0 && !val.StartsWith("d") && !val.StartsWith("M") && !val.StartsWith("y")
				&& !val.StartsWith("'") )
			{
				val = val.Substring(1, val.Length - 1); 
				StripLiteralsOffEndsOfDateFormatString(ref val);
			}
		}

		internal static bool ContainsChar( string text, char character )
		{
			if ( null == text || text.Length == 0 )
				return false;

			for ( int i = 0; i < text.Length; i++ )
			{
				if ( text[ i ] == character )
					return true;
			}

			return false;
		}

		/// <summary>
		/// Asserting and then demanding the permission inside try reports whether unmanaged code
		/// rights are granted. Any security failure returns false instead of throwing.
		/// </summary>
		internal static bool HasUnmanagedCodeRights
		{
			get							
			{
				try
				{
					SecurityPermission ecp = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
					ecp.Assert();
					ecp.Demand();
					return true;
				}
				catch
				{
					return false;
				}
			}
		}

		internal bool IsAnyDayInDateRangeEnabled( DateTime startDate, DateTime endDate )
		{
			// Checking both endpoints first skips the day walk in the common case.
			if ( this.CalendarInfo.IsDateEnabled( startDate ) || this.CalendarInfo.IsDateEnabled( endDate ) )
				return true;

			DateTime workDate = startDate.Date;
			DateTime stopDate = endDate.Date;

			// The bounds are swapped when given in reverse order. The swapped values keep their
			// time of day, but the walk still ends because it steps one day at a time until it
			// passes the stop date.
			if ( startDate > endDate )
			{
				workDate = endDate;
				stopDate = startDate;
			}

			while ( workDate <= stopDate )
			{
				if ( this.CalendarInfo.IsDateEnabled( workDate ) )
					return true;

				workDate = workDate.AddDays( 1 );
			}
			
			return false;
		}

		internal static string GetFormattedAppointmentTime(Appointment appointment, bool endTime)
		{
			if (null == appointment || appointment.AllDayEvent)
				return string.Empty;

			// ok, get rid of the seconds descripters - for chars 's' and 't'
			string amLower = CultureInfo.CurrentCulture.DateTimeFormat.AMDesignator.ToLower(CultureInfo.CurrentCulture);
            string pmLower = CultureInfo.CurrentCulture.DateTimeFormat.PMDesignator.ToLower(CultureInfo.CurrentCulture);

            string format = CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;

            UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("s", string.Empty, ref format);
            UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("t", string.Empty, ref format);
			// Removing the seconds can leave a dangling separator, such as "h:mm:". Trimming the
			// ends drops it.
			UltraScheduleControlBase.StripLiteralsOffEndsOfTimeFormatString(ref format);

			bool hasHour = UltraScheduleControlBase.ContainsChar(format, 'h');

			DateTime dt;
			if (endTime)
				dt = appointment.EndDateTime;
			else
				dt = appointment.StartDateTime;

			string timeString = dt.ToString(format);

			if (hasHour)
			{
				if (dt.Hour < 12)
					timeString += amLower;
				else
					timeString += pmLower;
			}

			return timeString;

		}

		internal static string GetAppointmentToolTipText(Appointment appointment)
		{
			if (null == appointment || appointment.AllDayEvent)
				return string.Empty;

			// The tooltip has the form "start-end Subject (Location)". Subject and location are
			// added only when they are non-empty. All-day or null appointments give an empty
			// string.
			string start = GetFormattedAppointmentTime(appointment, false);
			start += "-";
			start += GetFormattedAppointmentTime(appointment, true);

			string returnVal = start;

			if (appointment.Subject != null && appointment.Subject.Length > 0)
			{
				returnVal = returnVal + " " + appointment.Subject;
			}

			if (appointment.Location != null && appointment.Location.Length > 0)
			{
				returnVal = returnVal + " (" + appointment.Location + ")";
			}

			return returnVal;
		}

		/// <summary>
		/// This works like the date version, but for time specifiers h, H, m, s, t and quote
		/// characters.
		/// </summary>
		internal static void StripLiteralsOffEndsOfTimeFormatString(ref string val)
		{
			if ( val == null || val.Length == 0 )
				return;

			// keep striping off the ending char until it is valid
			// because there may be more than one char ending literal
			if ( !val.EndsWith("h") && !val.EndsWith("H") && !val.EndsWith("m")
				&& !val.EndsWith("s") && !val.EndsWith("t") && !val.EndsWith("'") )
			{
				val = val.Substring(0, val.Length - 1); 
				StripLiteralsOffEndsOfTimeFormatString(ref val);
			}

			// keep striping off the char at position 0, until it is valid
			// until it is valid
			if ( val.Length > 0 && !val.StartsWith("h") && !val.StartsWith("H") && !val.StartsWith("m")
				&& !val.StartsWith("s") && !val.StartsWith("t") && !val.StartsWith("'") )
			{
				val = val.Substring(1, val.Length - 1); 
				StripLiteralsOffEndsOfTimeFormatString(ref val);
			}
		}

		/// <summary>
		/// Unbalanced quotes in a format string make .NET formatting fail, so single or odd quotes
		/// are removed. Backslash escapes are always removed in the finally block, even on an early
		/// return.
		/// </summary>
		internal static void CleanFormatString( ref string formatString )
		{
			if ( formatString == null || formatString.Length == 0 )
				return;

			try
			{
				char lit = '\'';
				// we have to make sure we have an even number of quotes
				int numbOfQuotes = 0;
				for ( int i = 0; i < formatString.Length; i++ )
				{
					if ( formatString[i] == lit )
						numbOfQuotes++;
				}

				// A lone quote is simply removed.
				if ( numbOfQuotes == 1 )
				{
					// -10820; we have to strip out the single quote
					formatString = formatString.Replace( "'", "" );
					return;
				}

				// With an odd count above one, quotes are removed working from the end. Removing
				// one at the last position stops the loop early.
				if ( numbOfQuotes % 2 != 0 )
				{
					for ( int i = formatString.Length - 1; i >= 0; i-- )
					{
						if ( formatString[ i ] == lit )
						{
							if ( i == 0 )
							{
								formatString = formatString.Substring( 1, formatString.Length - 1 );
								return;
							}

							if ( i == formatString.Length - 1 )
							{
								formatString = formatString.Substring( 0, formatString.Length - 1 );
								return;
							}

							formatString = formatString.Substring( 0, i ) + formatString.Substring( i + 1, formatString.Length - ( i + 1 ) );
						}
					}
				}
			}
			finally
			{
				formatString = formatString.Replace( "\\", string.Empty );
			}
		}

		internal static bool IsMonthAlternate( DateTime date )
		{
			// True when the date's month parity differs from today's month. This lets adjacent
			// months be told apart by alternating between two looks.
			DateTime compareDate = DateTime.Today;
			int monthFactor = compareDate.Month % 2;
			int testMonthFactor = date.Month % 2;
			return ( monthFactor == testMonthFactor ? false : true );
		}

		/// <summary>
		/// Replaces oldValue only in parts of the string that lie outside single-quoted literals.
		/// Splitting on the quote puts the literals at odd indexes. For example, "d 'de' MMMM"
		/// splits into ["d ", "de", " MMMM"], and only indexes 0 and 2 are changed.
		/// </summary>
		internal static void ReplaceIfNotInsideLiteralString( string oldValue, string newValue, ref string val )
		{
			if ( val == null || val.Length == 0 )
				return;

			char[] seperator = new char[1];
			seperator[0] = '\'';
			string[] valArray = val.Split( seperator );
			// Exactly one quote means an unbalanced literal. The quote is dropped and no
			// replacement is made.
			if ( valArray.Length == 2 )
			{
				// we have only 1 single quote, which Windows bug does
				// to us, so we must strip the quote off
				val = val.Replace( seperator[0].ToString(), string.Empty );
				return;
			}

			bool quoteCouldHaveDataInBetweenThem = false;
			for ( int i = 0; i < valArray.Length; i++ )
			{
				if ( i % 2 == 1 )
					quoteCouldHaveDataInBetweenThem = true;
				else
					quoteCouldHaveDataInBetweenThem = false;

				if ( !quoteCouldHaveDataInBetweenThem )
					valArray[ i ] = valArray[ i ].Replace( oldValue, newValue );
			}

			// put them back together in the form of the original string
			string newString = string.Empty;
			char sep = seperator[ 0 ];
			for ( int i = 0; i < valArray.Length; i++ )
			{
				// if it is placed correctly at the beginning or end
				// make sure the double quote gets put in place
				if ( ( val.StartsWith( sep.ToString() ) && i == 0 ) 
					|| ( val.EndsWith( sep.ToString() ) && i == valArray.Length - 1 ) )
				{
					newString += sep.ToString();
				}
				else if ( i == valArray.Length - 1 && !val.EndsWith( sep.ToString() ) )
				{
					// don't insert seperator
					newString += valArray[ i ];
				}
				else
				{
					newString += valArray[ i ] + sep.ToString();
				}
			}

			// Rejoining can leave a doubled quote at the end, so one of them is trimmed.
			if ( newString.Length > 1 && newString.Substring( newString.Length - 2, 2 ) == sep.ToString() + sep.ToString() )
				newString = newString.Substring( 0, newString.Length - 1 );

			val = newString;
		}

		internal static void StripYearPortionFromFormatString( ref string formatString )
		{
            // The regex-based removal is tried first. If it throws, the old heuristic below runs
            // instead, and the exception is only traced.
            try
            {
                formatString = RemoveYear(formatString);
                return;
            }
            catch (Exception e)
            {
                Act.Shared.Diagnostics.Trace.WriteLine(e, TraceCategory.Misc, TraceLevel.Info);
            }

			// Without any literals, every "y" can be dropped directly.
			if ( !UltraScheduleControlBase.ContainsChar( formatString, '\'' ) )
			{
                formatString = formatString.Replace("y", string.Empty);
				return;
			}

			// this is several versions of the CalendarDay formatString. one or another of them may work
			// depending on which year formatting characters are in the formatstring
			// this last little bit is due to the strange, ill considered, patterns provided by Windows
			// for the date elements
			string val1 = string.Empty;
			string val2 = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.YearMonthPattern;

			string val3 = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.MonthDayPattern;

			string val4 = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern;

			string temp = val3;
			int index = -1;
			bool stop = false;
			// Finds the longest prefix of the month-day pattern that also appears in the
			// year-month pattern. What remains of the year-month pattern is treated as the year
			// part and removed from the format string.
			while ( temp.Length > 0 )
			{
				index = val2.IndexOf( temp );
				if ( index >= 0 )
				{
					stop = true;
					break;
				}
				else
				{
					temp = temp.Substring( 0, temp.Length - 1 );
				}
			}

			if ( !stop )
			{
                UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("y", string.Empty, ref formatString);
				return;
			}

			val1 = val2;

			val1 = val1.Replace( temp, string.Empty );

			formatString = formatString.Replace( val1, string.Empty );

            UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("y", string.Empty, ref formatString);

		}

        private static string RemoveYear(string format)
        {
            // The format is split into tokens: quoted literals, year, month, era, day, separators,
            // whitespace and other text. Era "gg" is matched but never copied, so it is dropped
            // too.
            string datetimeRegex = @"(?<literals>('[^']*'))|(?<year>[y]+)|(?<month>[M]+)|(?<era>gg)|(?<day>d+)|(?<separator>[/,.]+)|(?<whitespace>[\f\n\r\t\v\x85\p{Z}]+)|(?<other>[^\f\n\r\t\v\x85\p{Z}'Mdgy]+)";
            Regex r = new Regex(datetimeRegex, RegexOptions.ExplicitCapture);
            MatchCollection mc = r.Matches(format);

            StringBuilder sb = new StringBuilder();
            // begin and end indexes of whitespace before a year section.
            int wsBegin = -1;
            int wsEnd = -1;

            // begin indexes of the separator before a month/day sections.
            int monthSepBegin = -1;
            int daySepBegin = -1;

            bool insideYear = false;
            foreach (Match m in mc)
            {
                for (int i = 0; i < m.Groups.Count; i++)
                {
                    Group g = m.Groups[i];
                    // depending how far we got from the top, sometimes CaptureCollection are returned instead and that can terminate the loop
                    if (!g.Success || g.GetType() == typeof(Match)) 
                        continue;
                    // group([0]) is matched string and group[i] is the first group that matched the string
                    string groupname = r.GroupNameFromNumber(i);
                    switch (groupname)
                    {
                        case "year":
                            // Text buffered since the last month or day token comes before the
                            // year and is removed with it. For example, "MMMM d, yyyy" becomes
                            // "MMMM d".
                            if (wsBegin >= 0) // this will be part of date with month and day
                            {
                                sb.Remove(wsBegin, sb.Length - wsBegin);
                            }
                            insideYear = true;
                            break;
                        case "month":
                        case "day":
                            insideYear = false;
                            // When text before a year was removed, a space is added so that month
                            // and day tokens do not run together.
                            if (wsEnd == sb.Length) //need separator between
                            {
                                sb.Append(' ');
                            }
                            monthSepBegin = sb.Length;
                            sb.Append(g.Value);
                            wsEnd = sb.Length;
                            wsBegin = -1;
                            daySepBegin = -1;
                            break;
                        case "literals":
                        case "separator":
                        case "whitespace":
                        case "other":
                            // Text after a year is skipped until the next month or day token. This
                            // removes separators that belonged to the year, such as "/" in
                            // "yyyy/MM".
                            if (!insideYear)
                            {
                                if (wsBegin == -1)
                                {
                                    wsBegin = sb.Length;
                                }
                                sb.Append(g.Value);
                                daySepBegin = sb.Length;
                            }
                            break;
                    }
                }
            }

            return sb.ToString();
        }

		internal static bool IsFormActive( Form form )
		{
			if( form == null )
				return false;

			if( form == Form.ActiveForm )
				return true;

			// An MDI child counts as active when it is its parent's active child, even though
			// Form.ActiveForm returns the parent.
			if( form.IsMdiChild && form.MdiParent != null && form == form.MdiParent.ActiveMdiChild )
				return true;

			return false;
		}

		#endregion NonPublic Methods
	}
}
