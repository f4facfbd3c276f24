/*
 * Gives the month view control typed access to event enabling and in-progress counting by casting
 * its event-id and group enums to the integer ids the base manager works with. Single ids go
 * straight to the base; groups map to AllEventsEnabled or to the before and after index arrays,
 * which are static and so shared by every instance. The manager keeps the control it was built
 * with and exposes it unchanged through the UltraMonthViewSingleBase property.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Permissions;
using Infragistics.Shared;
using System.Diagnostics.CodeAnalysis;


namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Manages the events of the month view control.
	/// </summary>
	[SuppressMessage("Microsoft.Performance", "CA1818:DoNotCallPropertiesThatCloneValuesInLoops", Target="Infragistics.Win.UltraWinSchedule.UltraMonthViewSingleEventManager.#SetEnabled(Infragistics.Win.UltraWinSchedule.CalendarInfoEventIds,System.Boolean)", Justification="Param checking occurs in called method.Please DO NOT call the obsolete method.")]
	public class UltraMonthViewSingleEventManager : EventManagerBase
	{
		/// <summary>
		/// Created on first read by BeforeEventIndexes and AfterEventIndexes and shared by all
		/// manager instances.
		/// </summary>
		private static int [] beforeEventIndexes;
		private static int [] afterEventIndexes;
		private UltraMonthViewSingleBase control; 

		internal UltraMonthViewSingleEventManager(UltraMonthViewSingleBase control) : base( 12 )
		{
			this.control = control;
		}

		static UltraMonthViewSingleEventManager()
		{
		}

		/// <summary>
		/// The associated control object
		/// </summary>
		[Browsable( false )]
		public UltraMonthViewSingleBase UltraMonthViewSingleBase
		{
			get
			{
				return this.control;
			}
		}

		/// <summary>
		/// Returns true if the specified event is currently in progress
		/// </summary>
		public bool InProgress( UltraMonthViewSingleEventIds eventid )
		{
			return base.InProgress( (int)eventid);
		}

		/// <summary>
		/// Returns true if the specified event is enabled
		/// </summary>
		public bool IsEnabled( UltraMonthViewSingleEventIds eventid )
		{			
			return base.IsEnabled( (int)eventid );
		}

		/// <summary>
		/// Sets the specified event enabled or disabled
		/// </summary>
		[Obsolete("This overload is no longer being used and will be removed in a future version of the control.", false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public void SetEnabled( CalendarInfoEventIds eventid, bool enabled )
		{			
			// Casts the calendar-info id straight to int, so it addresses whichever month-view
			// event has the same numeric value.
			base.SetEnabled( (int)eventid, enabled );
		}

		/// <summary>Sets the specified event enabled or disabled</summary>
		public void SetEnabled( UltraMonthViewSingleEventIds eventid, bool enabled )
		{			
			base.SetEnabled( (int)eventid, enabled );
		}

		/// <summary>
		/// Returns true if the specified group is enabled
		/// </summary>
		public bool IsEnabled( UltraMonthViewSingleEventGroups group )
		{
			// A group value outside the three handled ones reports false instead of throwing.
			switch( group )
				{
					case  UltraMonthViewSingleEventGroups.AllEvents:
						return this.AllEventsEnabled;

					case UltraMonthViewSingleEventGroups.BeforeEvents:
						return this.IsEnabled( this.BeforeEventIndexes );

					case UltraMonthViewSingleEventGroups.AfterEvents:
						return this.IsEnabled( this.AfterEventIndexes );
					default:
						return false;
				}
		}

		/// <summary>
		/// Sets the specified group enabled or disabled
		/// </summary>
		public void SetEnabled( UltraMonthViewSingleEventGroups group, bool enabled )
		{
			// A group value outside the three handled ones is ignored.
			switch( group )
			{
				case  UltraMonthViewSingleEventGroups.AllEvents:
					this.AllEventsEnabled = enabled;
					break;

				case UltraMonthViewSingleEventGroups.BeforeEvents:
					this.SetEnabled( this.BeforeEventIndexes, enabled );
					break;

				case UltraMonthViewSingleEventGroups.AfterEvents:
					this.SetEnabled( this.AfterEventIndexes, enabled );
					break;

				default:
					break;
			}
		}

		protected int [] AfterEventIndexes
		{
			get 
			{
				// new int[1] is a one-element array whose only entry is 0, and the same array is
				// returned on every later read.
				if ( UltraMonthViewSingleEventManager.afterEventIndexes == null )
				{
					UltraMonthViewSingleEventManager.afterEventIndexes = new int [1];
				}

				return UltraMonthViewSingleEventManager.afterEventIndexes;
			}
		}

		protected int [] BeforeEventIndexes
		{
			get 
			{
				if ( UltraMonthViewSingleEventManager.beforeEventIndexes == null )
				{
					UltraMonthViewSingleEventManager.beforeEventIndexes = new int [1];
				}

				return UltraMonthViewSingleEventManager.beforeEventIndexes;
			}
		}

		#region InternalIncrement/DecrementInProgress

		// Internal methods for easier access to IncrementInProgress 
		// and DecrementInProgress.
		//
		internal void IncrementInProgress( UltraMonthViewSingleEventIds eventid )
		{
			// Cast the typed id and forward it to the base class's integer-id methods.
			this.IncrementInProgress( (int)eventid );
		}

		internal void DecrementInProgress( UltraMonthViewSingleEventIds eventid )
		{
			this.DecrementInProgress( (int)eventid );
		}

		#endregion // Internal

		#region CanFireEvent

		public bool CanFireEvent( UltraMonthViewSingleEventIds eventid )
		{
			// Checks only whether the event is enabled; InProgress is not consulted here.
			return this.IsEnabled( eventid );
		}

		#endregion // CanFireEvent
	}
}
